/*
 * When the Player collides with it while its x scale exceeds breakLevel (or 0 if breakLevel is
 * negative), destroys this glass and every other GlassPlatform with the same id.
 */
using UnityEngine;

public class GlassPlatform : MonoBehaviour {

	public float breakLevel;
	public int id;

	void OnCollisionEnter2D(Collision2D c){
		Debug.Log ("Hit " + c.gameObject.tag + " with scale " + GameObject.Find("Player").transform.localScale.x);
		if (c.gameObject.tag == "Player"
		    && GameObject.Find ("Player").transform.localScale.x > Mathf.Max (breakLevel, 0)) {
			foreach(GameObject go in GameObject.FindGameObjectsWithTag("GlassPlatform")){
				GlassPlatform gp = go.GetComponent<GlassPlatform>();
				if(go != this.gameObject && gp.getId() == this.id){
					Destroy(go);
				}
			}
			Destroy(this.gameObject);
		}
	}

	public int getId(){
		return this.id;
	}
}
