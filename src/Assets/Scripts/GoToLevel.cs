/*
 * Loads levelName when any 2D collider enters this trigger.
 */
using UnityEngine;

public class GoToLevel : MonoBehaviour {

	public string levelName;

	void OnTriggerEnter2D(Collider2D c){
		Application.LoadLevel (levelName);
	}
}
