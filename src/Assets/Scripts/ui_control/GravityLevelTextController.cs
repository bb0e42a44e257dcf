/*
 * Plays the gravity level banner. It slides in from off screen on the left to the centre, updates
 * the hud level and pulses the hud gravity display, then swells and settles. It then whips off to
 * the right and tells the game manager it has finished before destroying itself. Each step starts
 * from the previous tween's onComplete callback.
 */
using UnityEngine;

public class GravityLevelTextController : MonoBehaviour {
	
	private int _gravityLevel = 0;
	public int GravityLevel {
		get { return _gravityLevel; }
		set { _gravityLevel = value; }
	}
	
	GameManager gameManager;
	HudManager hudManager;
	
	private float normalScale;
	
    void Awake()
    {
		gameManager = GameObject.Find("game_manager").GetComponent<GameManager>();		
		hudManager = GameObject.Find("game_hud").GetComponent<HudManager>();
		
		normalScale = PortingHelper.GetGravityLevelFontScale();
		if(normalScale != 1f) {
			transform.localScale = new Vector3(normalScale, normalScale, normalScale);
		}
    }
	
	void Start () {
		tk2dTextMesh[] tms = GetComponentsInChildren<tk2dTextMesh>();
		foreach(tk2dTextMesh tm in tms) {
			// Only the child named exactly gravity_level_text gets the level number.
			if(tm.name == "gravity_level_text") {
				tm.text = string.Empty + GravityLevel;
				tm.Commit();
			}
		}
		PlayText();
	}
	
	public void ResetPosition() {
		// Starts at minus half a screen width, at mid height, so the 0.7 s slide to the centre
		// covers a full screen width.
		transform.position = new Vector3(-GScreen.width/2, GScreen.height/2, 0.0f);
	}
	
	public void PlayText() {
		ResetPosition();
		iTween.MoveTo(gameObject, iTween.Hash(
			"x", GScreen.width/2, 
			"time", 0.7,
			"easetype", iTween.EaseType.easeInQuint,
			"onComplete", "OnCenter"));
	}

	void OnCenter() {
		hudManager.SetGravityLevel(GravityLevel);
		// Looks up the gravity_level object by name each time; if it is missing or lacks a
		// GravityLevelScaler, this step throws.
		GameObject.Find("gravity_level").GetComponent<GravityLevelScaler>().DoScale();
		
		iTween.ScaleTo(gameObject, iTween.Hash(
			"x", normalScale*1.5, "y", normalScale*1.5, "z", normalScale*1.5,
			"time", 0.4,
			"onComplete", "ScaleToNormal"));
	}
	
	void ScaleToNormal() {
		 iTween.ScaleTo(gameObject, iTween.Hash(
			"x", normalScale, "y", normalScale, "z", normalScale,
			"time", 0.3,
			"onComplete", "GoAway"));
	}
	
	void GoAway() {
		MusicManager.GetInstance ().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1f);
		iTween.MoveTo(gameObject, iTween.Hash(
			"x", GScreen.width*2,
			"time", 1,
			"easetype", iTween.EaseType.easeOutQuint,
			"onComplete", "PlayFinished"));
	}
	
	void PlayFinished() {
		gameManager.GravityLevelTextPlayed();
		Destroy(gameObject);
	}
	void Update() {
	}
}
