/*
 * Steps this object through end-screen stills on each Space press, and the third press reloads
 * level 0.
 */
using UnityEngine;

public class EndController : MonoBehaviour {

	private int index;
	private Transform still1;
	private Transform still2;
	private Transform still3;

	// Use this for initialization
	void Start () {
		still1 = GameObject.Find ("Still1").transform;
		still2 = GameObject.Find ("Still2").transform;
		still3 = GameObject.Find ("Still3").transform;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Space)) {
			// Index 0 jumps to Still2 and index 1 to Still3, each offset -10 on z so this object
			// sits in front of the still.
			if(index == 0){
				this.index++;
				this.transform.position = still2.position + new Vector3(0, 0, -10);
			} else if(index == 1){
				this.index++;
				this.transform.position = still3.position + new Vector3(0, 0, -10);
			} else if(index == 2){
				Application.LoadLevel(0);
			}
		}
	}
}
