/*
 * Drives the Player: A and D move it, W jumps, and it grows continuously in light mode and shrinks
 * in dark mode. OnCollisionStay2D sets static contact flags from the contact normals. FixedUpdate
 * reads those flags for jumping and scaling, then clears them, so the next callbacks must set them
 * again. Movement force, top speed and jump strength all scale with size, and everything halts
 * while GlobalController.paused is set.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	public AudioClip[] sounds;

	public float speed = 4f;
	public float moveForce = 30f;
	public float maxJump = 400f;
	public float minJump = 200f;
	public float scaleSpeed = 0.002f;
	public float maxScale = 2f;
	public float minScale = 0.5f;

	private bool doScale;
	private int direction = 1;
	private static bool touchingLeft;
	private static bool touchingRight;
	private static bool touchingTop;
	private static bool touchingBottom;

	private Animator anim;
	private GlobalController globalController;

	// Use this for initialization
	void Start () {
		this.anim = GetComponent<Animator>();
		this.globalController = GameObject.Find("GlobalController").GetComponent<GlobalController>();
	}

	void OnCollisionStay2D(Collision2D c){
		Debug.Log ("Contact With: " + c.gameObject.name + " with " + c.contacts.Length + " contacts");
		foreach (ContactPoint2D cp in c.contacts) {
			Debug.DrawRay(cp.point, cp.normal, Color.red);
			// A normal with x above 0.2 is treated as a surface on the left; the 0.2 threshold
			// skips contacts whose normals are mostly vertical.
			if(cp.normal.x > 0.2){
				//left-side
				touchingLeft = true;
			}
			if(cp.normal.x < -0.2){
				//right-side
				touchingRight = true;
			}
			if(cp.normal.y > 0.2){
				//bottom!!
				touchingBottom = true;
				this.anim.SetBool("grounded", true);
			}
			if(cp.normal.y < -0.2){
				//top!!
				touchingTop = true;
			}
		}
	}

	void FixedUpdate () {
	
		if (GlobalController.paused){
			return;
		}

		movePlayer ();
		jumpPlayer ();

		this.anim.SetFloat("velocity", Mathf.Abs(this.rigidbody2D.velocity.x));

		// Flipping doScale means scaling runs only every other physics step, which halves the
		// effective scaleSpeed rate.
		this.doScale = !this.doScale;
		if (this.doScale) {
			scalePlayer ();
		}

		touchingTop = touchingRight = touchingLeft = touchingBottom = false;
	}

	void movePlayer(){
		// Pressing neither or both of A and D leaves horizontal velocity to physics.
		if ((!Input.GetKey (KeyCode.A) && !Input.GetKey (KeyCode.D))
							|| (Input.GetKey (KeyCode.A) && Input.GetKey (KeyCode.D))) {
			return;
		}
		
		if ((Input.GetKey (KeyCode.D) && this.direction == -1) || (Input.GetKey (KeyCode.A) && this.direction == 1)) {
			this.direction = -this.direction;						
			this.transform.Rotate(new Vector3(0, 180, 0));
		} 
		
		// Below the size-adjusted top speed it adds force; at or above it, x velocity is pinned to
		// speed × scale. For example, speed 4 at scale 1.5 caps at 6.
		if ((this.rigidbody2D.velocity.x) * this.direction < this.speed*this.transform.localScale.x) {
			this.rigidbody2D.AddForce (Vector2.right * this.direction * this.moveForce * transform.localScale.x);		
		} else {
			this.rigidbody2D.velocity = new Vector2(this.speed*this.transform.localScale.x*this.direction, this.rigidbody2D.velocity.y);
		}
	}

	void jumpPlayer(){
		if (Input.GetKey (KeyCode.W) && touchingBottom) {
			// Maps scale onto 0..1 between minScale and maxScale. With the defaults, scale 1.25
			// gives 0.5, so the force is max(200, 200) = 200, and scale 2 gives 400.
			float scaleFraction = (this.transform.localScale.x - minScale)/(maxScale - minScale);
			// Zeroing vertical velocity first makes the jump independent of any fall speed.
			this.rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0);
			this.rigidbody2D.AddForce(Vector2.up * Mathf.Max(minJump, scaleFraction*maxJump));
			this.anim.SetBool("grounded", false);

			//sounds
			AudioSource audio = gameObject.GetComponent<AudioSource>();
			// While a clip is still playing, a repeated jump starts no new sound.
			if(!audio.isPlaying){
				audio.clip = sounds[Random.Range(0, sounds.Length)];
				audio.pitch = GlobalController.getStaticMode() == GlobalController.GameMode.DARK? 0.8f: 1;
				audio.Play();
			}
		}
	}
	
	void scalePlayer(){
		if (globalController.getMode () == GlobalController.GameMode.LIGHT) {
			// In light mode, growth stops when the Player is squeezed top and bottom or left and
			// right; dark-mode shrinking ignores contacts.
			if ((PlayerController.tBottom () && PlayerController.tTop ()) || 
				(PlayerController.tLeft () && PlayerController.tRight ())) {
				return;
			}
		}

		float scaleAmount = this.globalController.getModeValue()*scaleSpeed;
		transform.localScale = transform.localScale + new Vector3(scaleAmount, scaleAmount, 0);
		if (transform.localScale.x < minScale) {
			transform.localScale = new Vector3(minScale, minScale, 1);
		} else if(transform.localScale.x > maxScale) {
			transform.localScale = new Vector3(maxScale, maxScale, 1);
		}
	}

	public static bool tBottom(){
		return touchingBottom;
	}

	public static bool tTop(){
		return touchingTop;
	}

	public static bool tLeft(){
		return touchingLeft;
	}

	public static bool tRight(){
		return touchingRight;
	}

	public void setTBottom(bool bottom){
		touchingBottom = bottom;
		this.anim.SetBool("grounded", bottom); 
	}
}
