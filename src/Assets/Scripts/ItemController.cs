/*
 * When the Player enters this pickup, it shows the named still, enables StillCamera and pauses
 * play. Holding Space then resumes play, turns off the camera and destroys both the still and the
 * pickup.
 */
using UnityEngine;

public class ItemController : MonoBehaviour {

	public string stillId;
	private GameObject activeStill;

	void OnTriggerEnter2D(Collider2D c){
		if(c.gameObject.tag == "Player") {
			GameObject obj = GameObject.Find(this.stillId);
			if(obj != null){
				GlobalController.paused = true;
				obj.GetComponent<SpriteRenderer>().enabled = true;
				activeStill = obj;
				GameObject.Find("StillCamera").GetComponent<Camera>().enabled = true;
			} else {
				Debug.LogError("Could not find still with ID: " + this.stillId);
			}
		}
	}

	void Update(){
		// activeStill is set only after a pickup, so Space does nothing here before then.
		if(activeStill != null && Input.GetKey(KeyCode.Space)){
			GlobalController.paused = false;
			gameObject.GetComponent<SpriteRenderer>().enabled = false;
			GameObject.Find("StillCamera").GetComponent<Camera>().enabled = false;
			Destroy(activeStill);
			Destroy(this.gameObject);
		}
	}
}
