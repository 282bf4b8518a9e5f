/*
 * Holds the light or dark mode, shows the DarkGroup sprites only while dark, and detunes the
 * Global audio in dark mode. Space toggles the mode unless paused, Backspace reloads the current
 * level and Escape quits. The static paused flag and getStaticMode let other scripts read this
 * state without holding a reference.
 */
using UnityEngine;

public class GlobalController : MonoBehaviour {

	public enum GameMode{LIGHT, DARK};
	public static bool paused;

	private static GlobalController instance;
	private GameMode mode;
	private GameObject dark;
	private AudioSource audio;

	void Start () {
		dark = GameObject.FindGameObjectWithTag("DarkGroup");
		audio = GameObject.Find ("Global").GetComponent<AudioSource>();
		setMode(GameMode.LIGHT);
		// This is assigned after setMode, so getStaticMode reports LIGHT until Start has run.
		GlobalController.instance = this;
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Backspace)) {
			Application.LoadLevel(Application.loadedLevelName);
		}

		if (Input.GetKeyDown (KeyCode.Space) && !GlobalController.paused) {
			toggleGameMode ();
		}
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
	}

	void FixedUpdate(){
		if (mode == GameMode.DARK) {
			// The pitch is re-randomised each physics step to make it waver; the fixed 0.94 from
			// setMode is only the starting value.
			audio.pitch = Random.Range(0.9f, 0.96f);

		}
	}

	public void setMode(GameMode mode){
		this.mode = mode;
		foreach (SpriteRenderer sprite in dark.GetComponentsInChildren<SpriteRenderer>()) {
			sprite.enabled = GameMode.DARK == mode;
		}
		if(mode == GameMode.DARK){
			audio.pitch = 0.94f;
		} else {
			audio.pitch = 1f;
		}
	}

	public void toggleGameMode(){
		setMode (isLight () ? GameMode.DARK : GameMode.LIGHT);
	}

	public GameMode getMode(){
		return this.mode;
	}

	public static GameMode getStaticMode(){
		if (instance != null) {
			return instance.getMode();
		} else {
			return GameMode.LIGHT;
		}
	} 

	public int getModeValue(){
		return isLight ()? 1: -1;
	}

	public bool isLight(){
		return this.mode == GameMode.LIGHT;
	}

	public bool isDark(){
		return this.mode == GameMode.DARK;
	}
}
