/*
 * Runs the main menu scene, whose about, main and options screens sit at x of minus one width, 0
 * and plus one width, with the camera tweened between them. Awake makes sure an ad manager exists,
 * restores the stored music and sound settings and positions every element. Lantern buttons record
 * presses through SetPressed and call GoToOptions, GoToAbout or Play when their bounce ends.
 * currentScreen tells the Android back key whether to quit or go back.
 */
using UnityEngine;
using System;

public class MainMenuManager : MonoBehaviour {

	private Camera camera;

	public enum MenuScreen
	{
		MAIN,
		OPTIONS,
		ABOUT
	}

	/// <summary>
	/// Set when a move to options or about starts, but reset to MAIN only when the return tween
	/// completes.
	/// </summary>
	private MenuScreen currentScreen;

	public enum ButtonType
	{
		NONE,
		PLAY,
		OPTIONS,
		ABOUT
	}

	/// <summary>
	/// Holds the last lantern press; LanternButtonController compares its buttonType to decide
	/// whether to navigate.
	/// </summary>
	public struct Pressed {
		public bool isPressed;
		public ButtonType buttonType;
	}

	private Pressed pressed;

	public GameObject adManagerPrefab;

	// Use this for initialization
	void Awake () {

		GameObject adManager = GameObject.FindGameObjectWithTag ("ad_manager");

		Debug.Log ("am -> " + adManager);

		// Instantiates the prefab only when no object tagged ad_manager exists; an existing one is
		// kept and HideAd(false) is called on it.
		if (adManager == null) {
			Instantiate (adManagerPrefab);
		} else {
			AdManager.HideAd(false);
		}

		currentScreen = MenuScreen.MAIN;

		camera = this.GetComponent<Camera> ();
	


		SoundEnabled = true;
		MusicEnabled = true;

		ResetPressed();


		// These lookups must run before the SetMusic and SetSound calls below, which toggle these
		// objects.
		musicOff = GameObject.Find("btn_music_off");
		musicOn = GameObject.Find("btn_music_on");

		soundOff = GameObject.Find("btn_sound_off");
		soundOn = GameObject.Find("btn_sound_on");

		int musicValue = PersistentManager.GetMusic ();
		
		Debug.Log ("musicValue -> " + musicValue);
		
		// A missing record counts as on, and a stored value other than 0 or 1 changes nothing
		// here. SetMusicOn saves 1, so the default gets written on first run.
		if (musicValue == PersistentManager.DEFAULT_PARAM_NO_VALUE) {
			SetMusicOn();
		} else if (musicValue == 0) {
			SetMusicOff();
		} else if (musicValue == 1) {
			SetMusicOn();
		}
		
		int soundValue = PersistentManager.GetSound ();
		
		Debug.Log ("soundValue -> " + soundValue);
		
		if (soundValue == PersistentManager.DEFAULT_PARAM_NO_VALUE) {
			SetSoundOn();
		} else if (soundValue == 0) {
			SetSoundOff();
		} else if (soundValue == 1) {
			SetSoundOn();
		}

		GameObject background = GameObject.Find("background");
		background.transform.localPosition = new Vector3(GScreen.width / 2.0f, 0.0f, 100.0f);
		
		GameObject gameLogo = GameObject.Find("game_logo");
		gameLogo.transform.localPosition = new Vector3(GScreen.width / 2.0f,PortingHelper.Y_Proportional(1050.0f) , 0.0f);

		Vector3 menuButtonUpperRightPos = PortingHelper.GetMenuButtonUpperRightPos ();

		GameObject exitButton = GameObject.Find("btn_exit");
		exitButton.transform.localPosition = menuButtonUpperRightPos;

		GameObject backButtonAbout = GameObject.Find("btn_about_back");
		backButtonAbout.transform.localPosition = menuButtonUpperRightPos;
		
		GameObject backButtonOptions = GameObject.Find("btn_options_back");
		backButtonOptions.transform.localPosition = menuButtonUpperRightPos;

		GameObject aboutMenu= GameObject.Find("about_menu");
		// Places about one width to the left and options one width to the right, matching the
		// camera x targets in GoToAbout and GoToOptions.
		aboutMenu.transform.localPosition = new Vector3(-GScreen.width, 0.0f, 0.0f);
		
		GameObject aboutMenuBack = GameObject.Find("about_box");
		aboutMenuBack.transform.localPosition = new Vector3(GScreen.width / 2.0f, PortingHelper.Y_Proportional(520.0f), 0.0f);

		GameObject aboutButtons = GameObject.Find("about_buttons");
		aboutButtons.transform.localPosition = new Vector3(GScreen.width / 2.0f, 0.0f, 0.0f);
		
		GameObject aboutMenuLabel = GameObject.Find("about_label");
		if (PortingHelper.isHD()) {
			aboutMenuLabel.transform.localPosition = new Vector3(0, PortingHelper.Y_Proportional(1050.0f ), 0.0f);
		} else {
			aboutMenuLabel.transform.localPosition = new Vector3(0, PortingHelper.Y_Proportional(1100.0f ), 0.0f);
		}

		GameObject optionsMenu= GameObject.Find("options_menu");
		optionsMenu.transform.localPosition = new Vector3(GScreen.width, 0.0f, 0.0f);

		GameObject optionsButtons = GameObject.Find("options_buttons");
		optionsButtons.transform.localPosition = new Vector3(GScreen.width / 2.0f, 0.0f, 0.0f);

		GameObject optionsMenuLabel = GameObject.Find("options_label");
		if (PortingHelper.isHD()) {
			optionsMenuLabel.transform.localPosition = new Vector3(0, PortingHelper.Y_Proportional(1050.0f ), 0.0f);
		} else {
			optionsMenuLabel.transform.localPosition = new Vector3(0, PortingHelper.Y_Proportional(1100.0f ), 0.0f);
		}

		GameObject optionsMenuMusic = GameObject.Find("music_option");

		GameObject optionsMenuSound = GameObject.Find("sound_option");

		// In the HD layout music sits a proportional 220 above sound. The other layout places
		// sound at a fixed -140.
		if (PortingHelper.isHD ()) {
			optionsMenuMusic.transform.localPosition = new Vector3(0, PortingHelper.Y_Proportional(220 ), 0.0f);
			optionsMenuSound.transform.localPosition = new Vector3(0, 0, 0.0f);
		} else {
			optionsMenuMusic.transform.localPosition = new Vector3(0, PortingHelper.Y_Proportional(0 ), 0.0f);
			optionsMenuSound.transform.localPosition = new Vector3(0, - 140, 0.0f); 		
		}

		GameObject aboutButton = GameObject.Find("about_button");
		aboutButton.transform.localPosition = PortingHelper.GetAboutLanternPos ();
		
		GameObject optionButton = GameObject.Find("option_button");
		optionButton.transform.localPosition = PortingHelper.GetOptionLanternPos ();
		
		GameObject playButton = GameObject.Find("play_button");
		playButton.transform.localPosition = PortingHelper.GetPlayLanternPos ();


	}
	
	// Update is called once per frame
	void Update () {
		if(Application.platform == RuntimePlatform.Android) {
			if(Input.GetKeyDown( KeyCode.Escape ))
			{
				// currentScreen returns to MAIN only after the back tween ends, so pressing back
				// during that tween calls GoBack again instead of quitting.
				if(currentScreen == MenuScreen.MAIN) {
					ExitGame();
				} else {
					GoBack();
				}
			}
		}
	}

	public void ResetPressed() {

		pressed = new Pressed ();
		pressed.isPressed = false;
		pressed.buttonType = ButtonType.NONE;

	}

	public void SetPressed (ButtonType buttonType) {

		pressed = new Pressed ();
		pressed.isPressed = true;
		pressed.buttonType = buttonType;

	}

	/// <summary>
	/// Pressed is a struct, so callers receive a copy and cannot change the stored record.
	/// </summary>
	public Pressed GetPressed() {

		return pressed;

	}


	private bool _musicEnabled;
	private bool _soundEnabled;

	public bool MusicEnabled { 
		get { return _musicEnabled; } 
		set
		{
			_musicEnabled = value;
		}
	}

	public bool SoundEnabled { 
		get { return _soundEnabled; }
		set
		{
			_soundEnabled = value;
		}
	}

	private GameObject musicOff;
	private GameObject musicOn;
	private GameObject soundOff;
	private GameObject soundOn;

	public void ExitGame() {
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1.0f);
		Application.Quit(); 
	}
	
	public void GoToOptions() {
		this.currentScreen = MenuScreen.OPTIONS;
		iTween.MoveTo (camera.gameObject, iTween.Hash ("time", 1, "x", GScreen.width, "onComplete", "GoToOptionsComplete"));
	}
	
	/// <summary>
	/// Clears the press record once the camera reaches options. iTween delivers this message to the
	/// camera object, which is this component's own object.
	/// </summary>
	void GoToOptionsComplete() {
		ResetPressed();
	}
	
	public void GoToAbout() {
		this.currentScreen = MenuScreen.ABOUT;
		iTween.MoveTo (camera.gameObject, iTween.Hash ("time", 1, "x", -GScreen.width, "onComplete", "GoToAboutComplete"));
	}
	
	void GoToAboutComplete() {
		ResetPressed();
	}

	public void Play() {
		
		Debug.Log ("Play !!");
		
		try {
			// Stops all tweens, including each lantern's endless bob, before loading mode
			// selection. If stopping throws, the failure is logged and the load goes ahead.
			iTween.Stop();
		} catch (Exception e){
			Debug.LogError("Failed to stop itween");
		}
		Application.LoadLevel (PortingHelper.GetLevelId("mode_selection"));

	}
	
	public void GoBack () {
		Debug.Log ("GoBack !!");
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1.0f);
		// Returns the camera to x 0 from either side screen and leaves the press record as it is.
		iTween.MoveTo (camera.gameObject, iTween.Hash ("time", 1, "x", 0, "onComplete", "GoBackComplete"));		
	}
	
	void GoBackComplete() {
		Debug.Log ("GoBackComplete !!");
		this.currentScreen = MenuScreen.MAIN;
	}

	/// <summary>
	/// Saves the choice, swaps which of the two toggle objects is active and resumes MusicManager
	/// playback; Awake also calls it to apply the stored setting.
	/// </summary>
	public void SetMusicOn() {
		
		Debug.Log ("SetMusicOn !");
		
		PersistentManager.SaveMusic (1);
		
		this.MusicEnabled = true;
		
		this.musicOff.active = false;
		this.musicOn.active = true;
		
		MusicManager.GetInstance().ResumeMusic();
	}
	
	public void SetMusicOff() {
		
		Debug.Log ("SetMusicOff !");
		
		PersistentManager.SaveMusic (0);
		
		this.MusicEnabled = false;
		
		this.musicOn.active = false;
		this.musicOff.active = true;
		
		MusicManager.GetInstance().PauseMusic();
	}

	/// <summary>
	/// Only saves the choice and swaps the toggle objects; unlike SetMusicOn, it makes no
	/// MusicManager call.
	/// </summary>
	public void SetSoundOn() {
		
		PersistentManager.SaveSound (1);
		
		this.SoundEnabled = true;
		
		this.soundOff.active = false;
		this.soundOn.active = true;
	}
	
	public void SetSoundOff() {
		
		PersistentManager.SaveSound (0);
		
		this.SoundEnabled = false;
		
		this.soundOff.active = true;
		this.soundOn.active = false;
	}

}
