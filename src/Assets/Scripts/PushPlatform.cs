/*
 * Moves every PushPlatform that shares this id by 0.01 units along y when the Player, with x scale
 * above weightRequirement, touches it on an enabled side.
 */
using UnityEngine;

public class PushPlatform : MonoBehaviour {

	public bool pushFromBottom;
	public bool pushFromTop;
	public float weightRequirement;
	public int id;
	void OnCollisionEnter2D(Collision2D c){
		float dir = 0;
		// The last contact that matches an enabled flag sets dir: a positive normal y with
		// pushFromBottom gives 1, and a negative one with pushFromTop gives -1. With no match, dir
		// stays 0 and nothing moves.
		foreach (ContactPoint2D cp in c.contacts){
			if(cp.normal.y > 0 && this.pushFromBottom){
				dir = 1;
			} else if(cp.normal.y < 0 && this.pushFromTop){
				dir = -1;
			} 
		}
		if (c.gameObject.tag == "Player") {
			if(GameObject.Find("Player").transform.localScale.x > weightRequirement && dir != 0){
				foreach(GameObject go in GameObject.FindGameObjectsWithTag("PushPlatform")){
					PushPlatform pp = go.GetComponent<PushPlatform>();
					if(pp.getId() == this.id){
						go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y + dir*0.01f);
						if(dir == -1){
							// A downward move also marks the Player grounded.
							GameObject.Find("Player").GetComponent<PlayerController>().setTBottom(true);
						}
					}
				}
			}
		}
	} 

	public int getId(){
		return this.id;
	}
}
