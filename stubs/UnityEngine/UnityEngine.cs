// A stand-in for the Unity engine: only the members that the scripts and a host call.
// It draws nothing, plays no sound and runs no physics; the host builds the objects and calls the scripts.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public enum KeyCode { A, D, W, Space, Backspace, Escape }

public struct Vector2 {
	public float x, y;
	public static readonly Vector2 right = new Vector2(1, 0), up = new Vector2(0, 1);

	public Vector2 (float x, float y) {
		this.x = x;
		this.y = y;
	}

	public static Vector2 operator * (Vector2 v, float f) {
		return new Vector2(v.x * f, v.y * f);
	}

	public static implicit operator Vector3 (Vector2 v) {
		return new Vector3(v.x, v.y);
	}

	public override string ToString () {
		return string.Format("({0:F2}, {1:F2})", x, y);
	}
}

public struct Vector3 {
	public float x, y, z;

	public Vector3 (float x, float y, float z = 0) {
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static Vector3 operator + (Vector3 a, Vector3 b) {
		return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public override string ToString () {
		return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}
}

public struct Color {
	public static Color red;
}

public static class Mathf {
	public static float Abs (float f) { return System.Math.Abs(f); }
	public static float Sign (float f) { return f >= 0 ? 1 : -1; }
	public static float Max (float a, float b) { return System.Math.Max(a, b); }
	public static float Lerp (float a, float b, float t) { return a + (b - a) * System.Math.Clamp(t, 0, 1); }
}

public static class Random {
	static System.Random random = new System.Random();
	public static int Range (int min, int max) { return random.Next(min, max); }
	public static float Range (float min, float max) { return min + (max - min) * (float)random.NextDouble(); }
}

public static class Time {
	public static float deltaTime = 0.02f;
	public static int frameCount;
}

public static class Input {
	static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = held;

	public static void SetKeys (IEnumerable<KeyCode> keys) {
		before = held;
		held = new HashSet<KeyCode>(keys);
	}

	public static bool GetKey (KeyCode key) { return held.Contains(key); }
	public static bool GetKeyDown (KeyCode key) { return held.Contains(key) && !before.Contains(key); }
}

public static class Application {
	public static string loadedLevelName;
	public static object levelAsked;
	public static bool quitAsked;

	/// <summary>
	/// Here the request is only recorded for the host to act on, while Unity loads the level
	/// itself.
	/// </summary>
	public static void LoadLevel (int index) { levelAsked = index; }
	public static void LoadLevel (string name) { levelAsked = name; }
	public static void Quit () { quitAsked = true; }
}

public static class Debug {
	public static void Log (object message) { System.Console.WriteLine(message); }
	public static void LogError (object message) { System.Console.Error.WriteLine(message); }
	/// <summary>
	/// This body is empty and draws nothing, while Unity draws the ray in the Scene view.
	/// </summary>
	public static void DrawRay (Vector3 start, Vector3 dir, Color color) {}
}

public class Object {
	public string name;

	/// <summary>
	/// The object leaves the scene at once, whereas Unity destroys it at the end of the frame.
	/// Passing a component removes nothing here.
	/// </summary>
	public static void Destroy (Object obj) {
		GameObject.scene.Remove(obj as GameObject);
	}
}

public class GameObject : Object {
	public static List<GameObject> scene = new List<GameObject>();
	public string tag = "Untagged";
	public Transform transform;
	List<Component> components = new List<Component>();

	public GameObject (string name) {
		this.name = name;
		transform = AddComponent<Transform>();
		scene.Add(this);
	}

	public T AddComponent<T> () where T : Component, new() {
		T component = new T();
		component.gameObject = this;
		components.Add(component);
		return component;
	}

	public T GetComponent<T> () {
		return components.OfType<T>().FirstOrDefault();
	}

	public T[] GetComponentsInChildren<T> () {
		return scene.Where(go => go.transform.IsChildOf(transform)).SelectMany(go => go.components.OfType<T>()).ToArray();
	}

	public void SendMessage (string methodName, object value = null) {
		foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().Where(b => b.enabled)) {
			MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public static GameObject Find (string name) { return scene.Find(go => go.name == name); }
	public static GameObject FindGameObjectWithTag (string tag) { return scene.Find(go => go.tag == tag); }
	public static GameObject[] FindGameObjectsWithTag (string tag) { return scene.FindAll(go => go.tag == tag).ToArray(); }
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform { get { return gameObject.transform; } }
	public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
	public T GetComponent<T> () { return gameObject.GetComponent<T>(); }
}

public class Transform : Component {
	public Vector3 position, localScale = new Vector3(1, 1, 1), eulerAngles;
	public Transform parent;

	public void Rotate (Vector3 eulers) { eulerAngles = eulerAngles + eulers; }
	public bool IsChildOf (Transform other) { return this == other || (parent != null && parent.IsChildOf(other)); }
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {}
public class Camera : Behaviour {}
public class Renderer : Behaviour {}
public class SpriteRenderer : Renderer {}
public class AudioClip : Object {}

public class AudioSource : Behaviour {
	public AudioClip clip;
	public float pitch = 1;
	int playedFrame = -1;

	/// <summary>
	/// This is true only during the frame in which Play was called, while Unity stays true for as
	/// long as the clip sounds.
	/// </summary>
	public bool isPlaying { get { return playedFrame == Time.frameCount; } }
	public void Play () { playedFrame = Time.frameCount; }
}

public class Animator : Behaviour {
	public Dictionary<string, object> parameters = new Dictionary<string, object>();
	public void SetBool (string name, bool value) { parameters[name] = value; }
	public void SetFloat (string name, float value) { parameters[name] = value; }
}

public class Rigidbody2D : Component {
	public Vector2 velocity;
	public float mass = 1;
	public void AddForce (Vector2 force) { velocity = new Vector2(velocity.x + force.x * Time.deltaTime / mass, velocity.y + force.y * Time.deltaTime / mass); }
}

public class Collider2D : Behaviour {
	public bool isTrigger;
}

public class Collision2D {
	public GameObject gameObject;
	public ContactPoint2D[] contacts;
}

public struct ContactPoint2D {
	public Vector2 point, normal;
}
