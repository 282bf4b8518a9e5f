// Plays Unity's part: builds a level's objects, feeds keys and contacts, and calls the scripts each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Host {

	/// <summary>
	/// Each input line drives one frame, and the scene state is printed after it. A level request
	/// made during that frame rebuilds the scene before the next line is read.
	/// </summary>
	public static void Main (string[] args) {
		Build(args.Length > 0 ? args[0] : "Level");
		string line;
		// The loop stops when a script calls Application.Quit or when input ends.
		while (!Application.quitAsked && (line = Console.ReadLine()) != null) {
			Frame(line);
			Console.WriteLine(Show());
			if (Application.levelAsked != null) {
				// A numeric request indexes a fixed pair of names, so LoadLevel(1) loads "Level"
				// and LoadLevel(0) loads "Intro".
				string level = Application.levelAsked is int index ? new[] { "Intro", "Level" }[index] : (string)Application.levelAsked;
				Console.WriteLine("load " + level);
				Build(level);
			}
		}
	}

	public static void Build (string level) {
		GameObject.scene.Clear();
		// Held keys are emptied here, so keys typed on the first frame after a build count as
		// newly pressed.
		Input.SetKeys(new KeyCode[0]);
		Application.loadedLevelName = level;
		// The request is cleared so that Main does not rebuild the same level again on the next
		// frame.
		Application.levelAsked = null;
		GameObject cam = Make("Main Camera", 0, 0);
		cam.transform.position = new Vector3(0, level == "Level" ? 4 : 0, -10);
		if (level == "Intro") {
			cam.AddComponent<IntroController>();
			Make("Title", 0, 0);
			for (int i = 1; i <= 4; i++) Make("Still" + i, 20 * i, 0);
		} else if (level == "End") {
			cam.AddComponent<EndController>();
			for (int i = 1; i <= 3; i++) Make("Still" + i, 20 * i, 0);
		} else {
			cam.AddComponent<CameraFollow>().yBound = 3;
			Make("GlobalController", 0, 0).AddComponent<GlobalController>();
			Make("Global", 0, 0).AddComponent<AudioSource>();
			// DarkSprite is made a child of the object tagged DarkGroup, so
			// GetComponentsInChildren on that object finds this renderer.
			Make("DarkSprite", 0, 0).AddComponent<SpriteRenderer>().transform.parent = Make("Dark", 0, 0, "DarkGroup").transform;
			GameObject player = Make("Player", 0, 0, "Player");
			player.AddComponent<PlayerController>().sounds = new[] { new AudioClip { name = "jump1" }, new AudioClip { name = "jump2" } };
			player.AddComponent<Animator>();
			player.AddComponent<Rigidbody2D>();
			player.AddComponent<AudioSource>();
			player.AddComponent<Collider2D>();
			Make("Ground", 0, -1);
			Make("Ceiling", 0, 1);
			Make("Wall", 1, 0);
			for (int i = 0; i < 2; i++) {
				// The two glass platforms sit at x -2 and -3, and the two push platforms at 0.5
				// and 1.5. The 1.01 thresholds lie just above the player's starting scale of 1.
				GlassPlatform glass = Make("Glass", -2 - i, -1, "GlassPlatform").AddComponent<GlassPlatform>();
				glass.id = 1;
				glass.breakLevel = 1.01f;
				PushPlatform push = Make("Push", 0.5f + i, -1, "PushPlatform").AddComponent<PushPlatform>();
				push.id = 2;
				push.weightRequirement = 1.01f;
				push.pushFromTop = push.pushFromBottom = true;
			}
			GameObject item = Make("Item", 2, 0);
			item.AddComponent<SpriteRenderer>();
			item.AddComponent<ItemController>().stillId = "Still1";
			item.AddComponent<Collider2D>().isTrigger = true;
			// The still and its camera stay hidden until the item is picked up.
			Make("Still1", 0, 10).AddComponent<SpriteRenderer>().enabled = false;
			Make("StillCamera", 0, 10).AddComponent<Camera>().enabled = false;
			GameObject exit = Make("Exit", 5, 0);
			exit.AddComponent<GoToLevel>().levelName = "End";
			exit.AddComponent<Collider2D>().isTrigger = true;
		}
		// Start is sent only after every object exists, so scripts can find one another. The loop
		// walks a copy of the scene, so objects added or removed meanwhile do not disturb it.
		foreach (GameObject go in GameObject.scene.ToArray()) go.SendMessage("Start");
	}

	/// <summary>
	/// Words that parse as a KeyCode are held for this frame, and other words name an object the
	/// player touches. All FixedUpdate calls run before any Update call.
	/// </summary>
	public static void Frame (string line) {
		Time.frameCount++;
		List<KeyCode> keys = new List<KeyCode>();
		GameObject player = GameObject.Find("Player");
		foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
			if (Enum.TryParse(word, out KeyCode key)) {
				keys.Add(key);
			} else if (player != null && GameObject.Find(word) is GameObject other) {
				Touch(player, other);
			} else {
				Console.Error.WriteLine("no key or object: " + word);
			}
		}
		Input.SetKeys(keys);
		foreach (string message in new[] { "FixedUpdate", "Update" }) {
			foreach (GameObject go in GameObject.scene.ToArray()) go.SendMessage(message);
		}
	}

	/// <summary>
	/// A trigger collider gets only OnTriggerEnter2D. Otherwise the contact normal runs along the
	/// axis of the larger offset. Ties go to the vertical axis, and Sign(0) gives 1.
	/// </summary>
	static void Touch (GameObject player, GameObject other) {
		Collider2D collider = other.GetComponent<Collider2D>();
		if (collider != null && collider.isTrigger) {
			other.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
			return;
		}
		// Example: with the player at (0,0) and Ground at (0,-1), dx=0 and dy=1, so the player
		// gets normal (0,1) and the ground gets (0,-1).
		float dx = player.transform.position.x - other.transform.position.x, dy = player.transform.position.y - other.transform.position.y;
		Vector2 normal = Mathf.Abs(dx) > Mathf.Abs(dy) ? new Vector2(Mathf.Sign(dx), 0) : new Vector2(0, Mathf.Sign(dy));
		other.SendMessage("OnCollisionEnter2D", Contact(player, normal * -1));
		player.SendMessage("OnCollisionStay2D", Contact(other, normal));
	}

	static Collision2D Contact (GameObject other, Vector2 normal) {
		return new Collision2D { gameObject = other, contacts = new[] { new ContactPoint2D { normal = normal } } };
	}

	static GameObject Make (string name, float x, float y, string tag = "Untagged") {
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.position = new Vector3(x, y);
		return go;
	}

	/// <summary>
	/// Intro and End have no Player, so for those scenes only the camera position is returned.
	/// </summary>
	static string Show () {
		string shown = "camera " + GameObject.Find("Main Camera").transform.position;
		GameObject player = GameObject.Find("Player");
		if (player == null) {
			return shown;
		}
		AudioSource jump = player.GetComponent<AudioSource>();
		shown += " " + GlobalController.getStaticMode() + " pitch " + GameObject.Find("Global").GetComponent<AudioSource>().pitch
			+ (GlobalController.paused ? " paused" : "") + " scale " + player.transform.localScale.x
			+ " velocity " + player.GetComponent<Rigidbody2D>().velocity + " facing " + player.transform.eulerAngles.y % 360
			+ " jump " + (jump.isPlaying ? jump.clip.name + " at " + jump.pitch : "-");
		foreach (GameObject go in GameObject.scene) {
			if (go.tag == "GlassPlatform" || go.tag == "PushPlatform") shown += " " + go.name + " " + go.transform.position;
		}
		// This assumes a StillCamera exists whenever a Player does, which Build guarantees for the
		// playable level.
		return shown + (GameObject.Find("StillCamera").GetComponent<Camera>().enabled ? " still shown" : "");
	}
}
