/*
 * Moves this object vertically toward the Player only when the gap exceeds yMargin, and keeps its
 * height within ±yBound; x and z never change.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	public float yBound;
	public float yMargin = 2f;
	public float ySmooth = 1f;

	private Transform player;

	void Start () {
		player = GameObject.Find ("Player").transform;
	}

	void FixedUpdate () {
		float goalY = this.transform.position.y;

		if (Mathf.Abs (this.transform.position.y - player.position.y) > this.yMargin) {
			goalY = Mathf.Lerp (this.transform.position.y, player.position.y, this.ySmooth * Time.deltaTime);
		}

		// Example: with yBound 5, a goalY of -7 becomes -5.
		if (Mathf.Abs (goalY) > yBound) {
			goalY = Mathf.Sign(goalY)*yBound;
		}

		this.transform.position = new Vector3 (this.transform.position.x, goalY, this.transform.position.z);
	}
}
