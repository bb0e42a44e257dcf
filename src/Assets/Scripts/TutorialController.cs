/*
 * Drives the tutorial scene. Awake hides the ad, disables the how-to-play panel that does not
 * match the game mode, and places the four tutorial panels one screen width apart along x. Each
 * NextTutorial call slides the camera one screen further right. Before each slide the lantern's
 * tweens are stopped, and its motion restarts when the slide completes. PlayGame loads the game
 * scene, and GoBack returns to episode selection; GoBack is also triggered by Escape on Android.
 */
using System;
using UnityEngine;

public class TutorialController : MonoBehaviour
{
	//=======
	// ENUM
	//=======
	public enum TutorialScreen
	{
		TUTORIAL_1,
		TUTORIAL_2,
		TUTORIAL_3,
		TUTORIAL_4
	}

	new Camera camera;
	TutorialScreen tutorialScreen;
	LanternLabelController lanternLabelController;
	
	void Awake()
	{
		AdManager.HideAd(true);
		camera = GetComponent<Camera>();
		tutorialScreen = TutorialScreen.TUTORIAL_1;
		lanternLabelController = GameObject.Find("lantern").GetComponent<LanternLabelController>();
		
		// PAD_MODE hides the touch panel and keeps the paddle one; any other mode does the
		// reverse.
		if(GameModeManager.GAME_MODE == GameModeManager.GameMode.PAD_MODE)
		{
			GameObject tutorial_screen_touch = GameObject.Find("tutorial_screen_htp");
			tutorial_screen_touch.SetActiveRecursively(false);
		}
		else
		{
			GameObject tutorial_screen_paddle = GameObject.Find("tutorial_screen_htp_paddle");
			tutorial_screen_paddle.SetActiveRecursively(false);
		}
		
		//PUT THE ELEMENTS ON THEIR PLACACE HERE
		
		GameObject.Find("background").transform.localPosition = new Vector3(GScreen.width/2, 0, 100);
		
		float tutorialScreenY = PortingHelper.GetTutorialY();
		GameObject.Find("tutorial_1").transform.localPosition = new Vector3(GScreen.width/2, tutorialScreenY,  0);
		// Panel n is centred at (n-1)*width + width/2. For example, panel 3 sits at 2*800 + 400 =
		// 2000 on an 800-wide screen.
		GameObject.Find("tutorial_2").transform.localPosition = new Vector3(GScreen.width + GScreen.width/2, tutorialScreenY,  0);
		GameObject.Find("tutorial_3").transform.localPosition = new Vector3(2 * GScreen.width + GScreen.width/2, tutorialScreenY,  0);
		GameObject.Find("tutorial_4").transform.localPosition = new Vector3(3 * GScreen.width + GScreen.width/2, tutorialScreenY,  0);
		
		GameObject.Find("lantern").transform.localPosition = PortingHelper.GetTutorialLanternPos();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				GoBack();
			}
		}
	}
	
	public void PlayGame()
	{
			try
			{
					//Stop all iTween before Load
					iTween.Stop();
			}
			catch(Exception e)
			{
					Debug.LogError("Failed to stop itween");
			}
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1.0f);
		Application.LoadLevel(PortingHelper.GetLevelId("village_game"));
	}
	
	public void NextTutorial() 
	{
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1.0f);
		// Each step moves the camera to x = n*width, shifting the view by one panel. On reaching
		// the last panel the next button is disabled, and any further call only plays the sound.
		switch(tutorialScreen)
		{
		case TutorialScreen.TUTORIAL_1:
			MoveCamera(GScreen.width);
			tutorialScreen = TutorialScreen.TUTORIAL_2;
			break;
		case TutorialScreen.TUTORIAL_2:
			MoveCamera(GScreen.width * 2);
			tutorialScreen = TutorialScreen.TUTORIAL_3;
			break;
		case TutorialScreen.TUTORIAL_3:
			MoveCamera(GScreen.width * 3);
			tutorialScreen = TutorialScreen.TUTORIAL_4;
			GameObject.Find("next_button").SetActiveRecursively(false);
			break;
		}
	}
	
	void MoveCamera(float moveAmount) {
		iTween.Stop(lanternLabelController.gameObject);
		// MoveCameraComplete is named as a string callback, so iTween calls it when the slide
		// ends.
		iTween.MoveTo(camera.gameObject, iTween.Hash("time", 1, "x", moveAmount, "onComplete", "MoveCameraComplete"));
	}
	
	void MoveCameraComplete() {
		lanternLabelController.MoveLantern();
	}
	
	public void GoBack()
	{
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1.0f);
		Application.LoadLevel(2);
		Application.LoadLevel(PortingHelper.GetLevelId("episode_selection"));
	}
}
