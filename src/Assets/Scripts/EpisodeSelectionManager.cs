/*
 * Drives the episode selection screen, where three episode panels sit in a row one screen width
 * apart and the camera slides between them. Awake reads the stored lock and best-value records for
 * the current game mode, positions every panel and labels each one with the mode name. After that,
 * the arrow handlers change episodeOnFocus and tween the camera to match. LoadEpisode then
 * combines episodeOnFocus with the mode and the unlock flags to pick the game scene to load.
 */
using System;
using UnityEngine;

public class EpisodeSelectionManager : MonoBehaviour {

	/// <summary>
	/// Declared in the panels' left-to-right order; NextEpisode and BackEpisode step through it one
	/// value at a time.
	/// </summary>
	public enum EpisodeOnFocus{
		VILLAGE,
		FORREST,
		VOLCANO
	}

	/// <summary>
	/// Looked up once in Awake from the object named main_camera; MoveCamera tweens only its x
	/// position.
	/// </summary>
	private Camera camera;

	/// <summary>
	/// Starts at VILLAGE, which pairs with a camera x of 0. Every change here must be paired with a
	/// MoveCamera call to the matching x, or the arrows and LoadEpisode act on a panel other than
	/// the one shown.
	/// </summary>
	private EpisodeOnFocus episodeOnFocus;

	// Use this for initialization
	private void Awake(){
		
		camera = GameObject.Find("main_camera").GetComponent<Camera>();

		episodeOnFocus = EpisodeOnFocus.VILLAGE;
		// Reads the static game mode, so the lock and score labels follow whichever mode was
		// chosen on the previous screen.
		SetupLocks();

		GameObject background = GameObject.Find("background");
		// A z of 100 places the background well apart from the panels, which all sit at z 0.
		background.transform.localPosition = new Vector3(GScreen.width / 2.0f, 0.0f, 100.0f);

		Vector3 rightArrowPos = PortingHelper.GetRightArrowPos();
		Vector3 leftArrowPos = PortingHelper.GetLeftArrowPos();
		// HD and non-HD screens use different heights, and the non-HD branch also passes 800 as a
		// second argument. These are local positions, so the same vectors serve all three panels.
		Vector3 lanternPos = PortingHelper.isHD() ? new Vector3(0.0f, PortingHelper.Y_Proportional(1100.0f), 5.0f) : new Vector3(0.0f, PortingHelper.Y_Proportional(680.0f, 800.0f), 5.0f);
		Vector3 episodeImagePos = PortingHelper.isHD() ? new Vector3(0.0f, PortingHelper.Y_Proportional(680.0f), 0.0f) : new Vector3(0.0f, PortingHelper.Y_Proportional(400.0f, 800.0f), 0.0f);
		Vector3 scoreBoxPos = PortingHelper.isHD() ? new Vector3(0.0f, PortingHelper.Y_Proportional(280.0f), 0.0f) : new Vector3(0.0f, PortingHelper.Y_Proportional(160.0f, 800.0f), 0.0f);

		GameObject village = GameObject.Find("village");
		// Panel centres are half a width, one and a half widths and two and a half widths. With a
		// width of 480 that gives 240, 720 and 1200, matching the camera x targets 0, 480 and 960
		// used by NextEpisode and BackEpisode.
		village.transform.localPosition = new Vector3(GScreen.width / 2.0f, 0.0f, 0.0f);
		GameObject village_lantern = GameObject.Find("village_lantern");
		village_lantern.transform.localPosition = lanternPos;
		GameObject village_episode_image = GameObject.Find("village_episode_image");
		village_episode_image.transform.localPosition = episodeImagePos;
		// Only the village gets a right arrow and only the volcano a left one, because they are
		// the two ends of the row.
		GameObject village_right_arrow = GameObject.Find("village_right_arrow");
		village_right_arrow.transform.localPosition = rightArrowPos;
		GameObject village_score_box = GameObject.Find("village_score_box");
		village_score_box.transform.localPosition = scoreBoxPos;

		GameObject forrest = GameObject.Find("forrest");
		forrest.transform.localPosition = new Vector3(GScreen.width + GScreen.width / 2.0f, 0.0f, 0.0f);
		GameObject forrest_lantern = GameObject.Find("forrest_lantern");
		forrest_lantern.transform.localPosition = lanternPos;
		GameObject forrest_episode_image = GameObject.Find("forrest_episode_image");
		forrest_episode_image.transform.localPosition = episodeImagePos;
		GameObject forrest_right_arrow = GameObject.Find("forrest_right_arrow");
		forrest_right_arrow.transform.localPosition = rightArrowPos;
		GameObject forrest_left_arrow = GameObject.Find("forrest_left_arrow");
		forrest_left_arrow.transform.localPosition = leftArrowPos;
		GameObject forrest_score_box = GameObject.Find("forrest_score_box");
		forrest_score_box.transform.localPosition = scoreBoxPos;

		GameObject volcano = GameObject.Find("volcano");
		volcano.transform.localPosition = new Vector3(GScreen.width *2 + GScreen.width / 2.0f, 0.0f, 0.0f);
		GameObject volcano_lantern = GameObject.Find("volcano_lantern");
		volcano_lantern.transform.localPosition = lanternPos;
		GameObject volcano_episode_image = GameObject.Find("volcano_episode_image");
		volcano_episode_image.transform.localPosition = episodeImagePos;
		GameObject volcano_left_arrow = GameObject.Find("volcano_left_arrow");
		volcano_left_arrow.transform.localPosition = leftArrowPos;
		GameObject volcano_score_box = GameObject.Find("volcano_score_box");
		volcano_score_box.transform.localPosition = scoreBoxPos;

		// The same text goes to all three panels, and each label needs Commit before its new text
		// is rebuilt.
		String gameModeString = string.Empty;

		if(GameModeManager.GAME_MODE == GameModeManager.GameMode.PAD_MODE) {
			gameModeString = "PADDLE MODE";
		} else if(GameModeManager.GAME_MODE == GameModeManager.GameMode.TOUCH_MODE) {
			gameModeString = "TOUCH MODE";
		}

		GameObject gameModeObj = GameObject.Find ("village_game_mode");
		tk2dTextMesh gameModeText = gameModeObj.GetComponent<tk2dTextMesh> ();
		gameModeText.text = gameModeString;
		gameModeText.Commit ();

		// This label is looked up as forest_game_mode, not with the forrest_ spelling the other
		// forest objects use.
		gameModeObj = GameObject.Find ("forest_game_mode");
		gameModeText = gameModeObj.GetComponent<tk2dTextMesh> ();
		gameModeText.text = gameModeString;
		gameModeText.Commit ();

		gameModeObj = GameObject.Find ("volcano_game_mode");
		gameModeText = gameModeObj.GetComponent<tk2dTextMesh> ();
		gameModeText.text = gameModeString;
		gameModeText.Commit ();
	}
	
	// Update is called once per frame
	void Update () {
		// Unity reports the Android back button as KeyCode.Escape, so the hardware button behaves
		// like the on-screen back control.
		if(Application.platform == RuntimePlatform.Android) {
			if(Input.GetKeyDown(KeyCode.Escape)) {
				GoBack();
			}
		}
	}

	private void SetupLocks() {
		// Touch and paddle modes keep separate lock and best-value records, and each Setup method
		// chooses its keys from this flag.
		bool touchMode = GameModeManager.GAME_MODE == GameModeManager.GameMode.TOUCH_MODE;
		SetupVillageLock(touchMode);
		SetupForrestLock(touchMode);
		SetupVolcanoLock(touchMode);
	}

	private void SetupVillageLock(bool touchMode){
		// The village always counts as open. A missing record or a stored 0 is turned into an
		// unlock, and its best values are filled in without any lock check.
		int lockValue = PersistentManager.GetEpisodeLock(touchMode ? PersistentManager.VILLAGE_LOCK_PARAM : PersistentManager.VILLAGE_LOCK_PARAM_PADDLE);

		if(lockValue == PersistentManager.DEFAULT_PARAM_NO_VALUE || lockValue == 0) {
			PersistentManager.UnlockEpisode(touchMode ? PersistentManager.VILLAGE_LOCK_PARAM : PersistentManager.VILLAGE_LOCK_PARAM_PADDLE);
		}

		GameObject bestScoreLabelBest = GameObject.Find("village_best_score_value");
		tk2dTextMesh bestScoreLabelBestText = bestScoreLabelBest.GetComponent<tk2dTextMesh>();
		// Concatenating with an empty string turns the stored number into label text.
		bestScoreLabelBestText.text =  string.Empty + PersistentManager.GetBestValue(touchMode ? PersistentManager.VILLAGE_BEST_SCORE_PARAM : PersistentManager.VILLAGE_BEST_SCORE_PARAM_PADDLE);
		bestScoreLabelBestText.Commit();

		GameObject bestScoreGravityLevel = GameObject.Find("village_gravity_level_value");
		tk2dTextMesh bestScoreGravityLevelText = bestScoreGravityLevel.GetComponent<tk2dTextMesh>();
		bestScoreGravityLevelText.text = string.Empty + PersistentManager.GetBestValue(touchMode ? PersistentManager.VILLAGE_BEST_GRAVITY_PARAM : PersistentManager.VILLAGE_BEST_GRAVITY_PARAM_PADDLE);
		bestScoreGravityLevelText.Commit ();

	}

	private void SetupForrestLock(bool touchMode){
		
		int lockValue = PersistentManager.GetEpisodeLock(touchMode ? PersistentManager.FORREST_LOCK_PARAM : PersistentManager.FORREST_LOCK_PARAM_PADDLE);
		bool isUnlocked = false;

		// A stored 1 means unlocked and a stored 0 means locked. With no stored value the episode
		// is passed to UnlockEpisode, yet isUnlocked stays false, so this visit still shows it
		// locked. Any other value also leaves it locked.
		if(lockValue == PersistentManager.DEFAULT_PARAM_NO_VALUE) {
			PersistentManager.UnlockEpisode(touchMode ? PersistentManager.FORREST_LOCK_PARAM : PersistentManager.FORREST_LOCK_PARAM_PADDLE);
			
			isUnlocked = false;
		} else if(lockValue == 1) {
			isUnlocked = true;
		} else if(lockValue == 0) {
			isUnlocked = false;
		} 

		// When unlocked, the padlock and its caption are hidden and the best score and gravity
		// level are filled in. When locked, the headings for those values are hidden instead and
		// the lock stays visible.
		if(isUnlocked) {
			
			GameObject.Find("forrest_lock").SetActiveRecursively(false);
			GameObject.Find("forrest_lock_text").SetActiveRecursively(false);
			
			GameObject bestScoreLabelBest = GameObject.Find("forrest_best_score_value");
			tk2dTextMesh bestScoreLabelBestText = bestScoreLabelBest.GetComponent<tk2dTextMesh>();
			bestScoreLabelBestText.text =  string.Empty + PersistentManager.GetBestValue(touchMode ? PersistentManager.FORREST_BEST_SCORE_PARAM : PersistentManager.FORREST_BEST_SCORE_PARAM_PADDLE);
			bestScoreLabelBestText.Commit ();
			
			GameObject bestScoreGravityLevel = GameObject.Find("forrest_gravity_level_value");
			tk2dTextMesh bestScoreGravityLevelText = bestScoreGravityLevel.GetComponent<tk2dTextMesh>();
			bestScoreGravityLevelText.text = string.Empty + PersistentManager.GetBestValue(touchMode ? PersistentManager.FORREST_BEST_GRAVITY_PARAM : PersistentManager.FORREST_BEST_GRAVITY_PARAM_PADDLE);
			bestScoreGravityLevelText.Commit ();
		
		} else {
			
			GameObject.Find("forrest_best_score_text").SetActiveRecursively(false);
			GameObject.Find("forrest_gravity_level_text").SetActiveRecursively(false);
		}

	}

	private void SetupVolcanoLock(bool touchMode){
	
		int lockValue = PersistentManager.GetEpisodeLock(touchMode ? PersistentManager.VOLCANO_LOCK_PARAM : PersistentManager.VOLCANO_LOCK_PARAM_PADDLE);
		bool isUnlocked = false;
		
		// Follows the same mapping as the forest: 1 unlocks, while 0 or any other value locks. A
		// missing record is passed to UnlockEpisode, but this pass still treats the volcano as
		// locked.
		if(lockValue == PersistentManager.DEFAULT_PARAM_NO_VALUE) {
			PersistentManager.UnlockEpisode(touchMode ? PersistentManager.VOLCANO_LOCK_PARAM : PersistentManager.VOLCANO_LOCK_PARAM_PADDLE);
			isUnlocked = false;
		} else if(lockValue == 1) {
			isUnlocked = true;
		} else if(lockValue == 0) {
			isUnlocked = false;
		} 
		
		if(isUnlocked) {
			
			GameObject.Find("volcano_lock").SetActiveRecursively(false);
			GameObject.Find("volcano_lock_text").SetActiveRecursively(false);
			
			GameObject bestScoreLabelBest = GameObject.Find("volcano_best_score_value");
			tk2dTextMesh bestScoreLabelBestText = bestScoreLabelBest.GetComponent<tk2dTextMesh>();
			bestScoreLabelBestText.text =  string.Empty + PersistentManager.GetBestValue(touchMode ? PersistentManager.VOLCANO_BEST_SCORE_PARAM : PersistentManager.VOLCANO_BEST_SCORE_PARAM_PADDLE);
			bestScoreLabelBestText.Commit ();
			
			GameObject bestScoreGravityLevel = GameObject.Find("volcano_gravity_level_value");
			tk2dTextMesh bestScoreGravityLevelText = bestScoreGravityLevel.GetComponent<tk2dTextMesh>();
			bestScoreGravityLevelText.text = string.Empty + PersistentManager.GetBestValue(touchMode ? PersistentManager.VOLCANO_BEST_GRAVITY_PARAM : PersistentManager.VOLCANO_BEST_GRAVITY_PARAM_PADDLE);
			bestScoreGravityLevelText.Commit ();
			
		} else {
			
			GameObject.Find("volcano_best_score_text").SetActiveRecursively(false);
			GameObject.Find("volcano_gravity_level_text").SetActiveRecursively(false);
		}

	}

	public void GoBack() {
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1.0f);
		// Leaves for the main menu without stopping any camera tween still running.
		Application.LoadLevel(PortingHelper.GetLevelId("main_menu"));	
	}

	/// <summary>
	/// The camera target is the index of the newly focused episode times the screen width. For
	/// example, going from FORREST to VOLCANO with a width of 480 tweens x to 960 over one second.
	/// </summary>
	public void NextEpisode() {
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1.0f);
		if(episodeOnFocus == EpisodeOnFocus.VILLAGE) {
			episodeOnFocus = EpisodeOnFocus.FORREST;
			MoveCamera(GScreen.width);
		} else if(episodeOnFocus == EpisodeOnFocus.FORREST) {
			episodeOnFocus = EpisodeOnFocus.VOLCANO;
			MoveCamera(GScreen.width * 2);
		} else if(episodeOnFocus == EpisodeOnFocus.VOLCANO) {
			// Reached only when called while the volcano is focused. It just logs, leaving the
			// state and camera unchanged, although the sound above has already played.
			Debug.Log("NEVER HAPPENS !!!");
		}
	}

	/// <summary>
	/// Mirrors NextEpisode. Going from FORREST to VILLAGE returns the camera to x 0, and a call
	/// while the village is focused only logs.
	/// </summary>
	public void BackEpisode() {
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1.0f);
		if(episodeOnFocus == EpisodeOnFocus.VOLCANO) {
			episodeOnFocus = EpisodeOnFocus.FORREST;
			MoveCamera(GScreen.width);
		} else if(episodeOnFocus == EpisodeOnFocus.FORREST) {
			episodeOnFocus = EpisodeOnFocus.VILLAGE;
			MoveCamera(0.0f);
		} else if(episodeOnFocus == EpisodeOnFocus.VILLAGE) {
			Debug.Log("NEVER HAPPENS !!!");
		}
	}

	private void MoveCamera(float moveAmount) {
		// Only x is tweened, so the camera's y and z keep their scene values. When the one-second
		// move ends, iTween sends the GoBackComplete message to the camera object.
		iTween.MoveTo (camera.gameObject, iTween.Hash ("time", 1, "x", moveAmount, "onComplete", "GoBackComplete"));
	}

	public void LoadTutorial() {
		try {
			// Stops every running iTween before the scene change. If stopping throws, the failure
			// is logged and the load still goes ahead.
			iTween.Stop();
		} catch (Exception e){
			Debug.LogError("Failed to stop itween");
		}
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1.0f);
		Application.LoadLevel(PortingHelper.GetLevelId("tutorial"));
	}

	public void LoadEpisode() {
		
		try {
			iTween.Stop();
		} catch (Exception e){
			Debug.LogError("Failed to stop itween");
		}
		// Picks the scene from the focused episode and the unlock flag for the current mode. The
		// touch and paddle branches load the same three scenes and differ only in which flags they
		// check.
		if(GameModeManager.GAME_MODE == GameModeManager.GameMode.TOUCH_MODE) {
			if(episodeOnFocus == EpisodeOnFocus.VILLAGE && PersistentManager.VILLAGE_UNLOCKED) {
				MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1.0f);
				Application.LoadLevel(PortingHelper.GetLevelId("village_game"));
			} else if(episodeOnFocus == EpisodeOnFocus.FORREST && PersistentManager.FORREST_UNLOCKED) {
				MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1.0f);
				Application.LoadLevel(PortingHelper.GetLevelId("forrest_game"));
			} else if(episodeOnFocus == EpisodeOnFocus.VOLCANO && PersistentManager.VOLCANO_UNLOCKED) {
				MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1.0f);
				Application.LoadLevel(PortingHelper.GetLevelId("volcano_game"));
			}
		} else {
			// If the focused episode's flag is false, nothing loads and no sound plays, but the
			// tweens stopped above stay stopped.
			if(episodeOnFocus == EpisodeOnFocus.VILLAGE && PersistentManager.VILLAGE_UNLOCKED_PADDLE) {
				MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1.0f);
				Application.LoadLevel(PortingHelper.GetLevelId("village_game"));
			} else if(episodeOnFocus == EpisodeOnFocus.FORREST && PersistentManager.FORREST_UNLOCKED_PADDLE) {
				MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1.0f);
				Application.LoadLevel(PortingHelper.GetLevelId("forrest_game"));
			} else if(episodeOnFocus == EpisodeOnFocus.VOLCANO && PersistentManager.VOLCANO_UNLOCKED_PADDLE) {
				MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1.0f);
				Application.LoadLevel(PortingHelper.GetLevelId("volcano_game"));
			}	
		}
	}
}
