/*
 * Runs the mode selection screen. Start lays out the background, the title lantern and the two
 * mode buttons. PadMode or TouchMode then stores the choice in a static field before loading
 * episode selection.
 */
using UnityEngine;

public class GameModeManager : MonoBehaviour {

	public enum GameMode{
		TOUCH_MODE,
		PAD_MODE
	}

	/// <summary>
	/// Being static, the choice survives scene loads and is read by other scenes. Until a choice is
	/// made it holds the enum's zero value, TOUCH_MODE.
	/// </summary>
	public static GameMode GAME_MODE;

	// Use this for initialization
	void Start () {
		GameObject background = GameObject.Find("background");
		background.transform.localPosition = new Vector3(GScreen.width / 2.0f, 0.0f, 100.0f);

		GameObject label = GameObject.Find("lantern_label");
		label.transform.localPosition = new Vector3(GScreen.width / 2.0f, 0.0f, 10.0f);
		// Uses the same HD and non-HD lantern heights as the episode selection screen.
		Vector3 lanternPos = PortingHelper.isHD() ? new Vector3(0.0f, PortingHelper.Y_Proportional(1100.0f), 5.0f) : new Vector3(0.0f, PortingHelper.Y_Proportional(680.0f, 800.0f), 5.0f);
		GameObject lantern = GameObject.Find("village_lantern");
		lantern.transform.localPosition = lanternPos;
		GameObject padMode = GameObject.Find("pad_mode");
		padMode.transform.localPosition = new Vector3(GScreen.width / 2.0f, PortingHelper.Y_Proportional(470.0f), 5.0f);
		GameObject touchMode = GameObject.Find("touch_mode");
		touchMode.transform.localPosition = new Vector3(GScreen.width / 2.0f, PortingHelper.Y_Proportional(760.0f), 5.0f);

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void PadMode() {

		Debug.Log ("Pad Mode selected !");
		
		// Set before the level load so that the next scene's Awake reads the new mode.
		GAME_MODE = GameMode.PAD_MODE;
		
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1.0f);
		
		Application.LoadLevel (PortingHelper.GetLevelId("episode_selection"));

	}

	public void TouchMode() {
		
		Debug.Log ("Touch Mode selected !");
		
		GAME_MODE = GameMode.TOUCH_MODE;

		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1.0f);

		Application.LoadLevel (PortingHelper.GetLevelId("episode_selection"));
				
	}

	public void GoBack() {
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1.0f);
		Application.LoadLevel (PortingHelper.GetLevelId("main_menu"));	
	}
}
