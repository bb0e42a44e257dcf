/*
 * Turns a bobbing menu lantern into a button. A press lights its shine sprite, records the press
 * on the main menu manager and plays a short rise-and-bounce tween. When the bounce ends, the
 * lantern navigates only if the manager still holds its press, then hides the shine and restarts
 * bobbing.
 */
using UnityEngine;

public class LanternButtonController : LanternLabelController {

	private tk2dButton button;

	private tk2dSprite shine;

	private MainMenuManager menuManager;

	private MainMenuManager.ButtonType type;

	// Use this for initialization
	private void Start () {

		menuManager = GameObject.Find ("main_camera").GetComponent<MainMenuManager> ();

		// The button kind comes from the prefix of the sprite's object name. With none of these
		// prefixes it stays NONE, and a press matches no navigation branch.
		if (lanternSprite.name.StartsWith ("play_button")) {
			type = MainMenuManager.ButtonType.PLAY;
		} else if (lanternSprite.name.StartsWith ("option_button")) {
			type = MainMenuManager.ButtonType.OPTIONS;
		} else if (lanternSprite.name.StartsWith ("about_button")) {
			type = MainMenuManager.ButtonType.ABOUT;
		}

		button = GetComponent<tk2dButton>();

		// Searches this object and its children, and keeps the first sprite whose object name
		// starts with shine.
		tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite> ();

		foreach(tk2dSprite sprite in sprites) {
			if(sprite.gameObject.name.StartsWith("shine")) {
				shine = sprite;
				break;
			}
		}


		shine.gameObject.active = false;

		button.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(ButtonDown);
		button.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(ButtonUp);
	}

	private void MoveLantern() {
		float random = Random.Range(0,10);
		int dir = random > 5 ? 1 : -1;

		float dest = transform.position.y + dir * height/15.0f;
		float seconds =  Random.Range(3, 6);
		
		iTween.MoveTo (gameObject, iTween.Hash("y", dest, "time", seconds, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInOutQuad));

	}

	public void ButtonDown(tk2dButton button) {
		shine.gameObject.active = true;
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1.0f);
		menuManager.SetPressed (type);
		iTween.Stop (gameObject);
		// Rises a tenth of the sprite height in 0.2 s, after which iTween sends BounceLantern to
		// this object to drop it back down.
		iTween.MoveTo (gameObject, iTween.Hash ("y", transform.position.y + height/10.0f, "time", 0.2, "easetype", iTween.EaseType.easeInOutQuint, "onComplete", "BounceLantern"));
	}

	private void BounceLantern() {
		iTween.MoveTo (gameObject, iTween.Hash ("y", transform.position.y - height/10.0f, "time", 0.3, "easetype", iTween.EaseType.easeOutElastic, "onComplete", "BounceLanternCompleted"));
	}

	private void BounceLanternCompleted() {


		// A later press on another lantern overwrites the stored record, so only the last lantern
		// pressed navigates.
		if(menuManager.GetPressed().buttonType == type) {
			if(type == MainMenuManager.ButtonType.ABOUT) {
				menuManager.GoToAbout();
			} else if(type == MainMenuManager.ButtonType.OPTIONS) {
				menuManager.GoToOptions();
			} else if(type == MainMenuManager.ButtonType.PLAY) {
				menuManager.Play();
			}
		}

		shine.gameObject.active = false;

		MoveLantern();
	}

	public void ButtonUp(tk2dButton button) {
	}

}
