/*
 * Shows a combo popup. Start fills the title text and the "+points!" text, and places the popup at
 * the ninja's height, clamped to a band of the screen. It then plays the combo sound and grows the
 * popup before floating it up and destroying it.
 */
using UnityEngine;

public class ComboTextController : MonoBehaviour {
	private int _points;
	public int Points {
		get { return _points; }
		set { _points = value; }
	}
	
	private string _comboText;
	public string ComboText {
		get { return _comboText; }
		set { _comboText = value; }
	}
	
	private tk2dTextMesh comboText;
	private tk2dTextMesh comboPoints;
	
	private float fontScale;
	private IngameMusicStore ingameMusic;

	// Use this for initialization
	void Start () {
		ingameMusic = GameObject.Find("game_manager").GetComponent<IngameMusicStore>();
		tk2dTextMesh[] tm = GetComponentsInChildren<tk2dTextMesh>();
		foreach (tk2dTextMesh t in tm) {
			string textName;
			// HD and normal builds use differently named title texts; children matching neither
			// prefix are ignored.
			if(PortingHelper.isHD()) {
				textName = "combo_text";
			} else {
				textName = "combo_text_normal";
			}
			
			if (t.name.StartsWith(textName)) {
				comboText = t;
			} else if (t.name.StartsWith("combo_points")) {
				comboPoints = t;
			}
		}
		comboText.text = ComboText;
		comboText.Commit ();
		comboPoints.text = "+"+Points+"!";
		comboPoints.Commit ();
		
		fontScale = PortingHelper.GetComboFontScale();
		if(fontScale != 1f) {
			gameObject.transform.localScale = new Vector3(fontScale,fontScale,fontScale);
		}
		
		Vector3 initialPos = Vector3.zero;
		float xPos = GScreen.width/2f;
		float yPos;
		float zPos = 0f;
		
		GameObject ninjaObject = GameObject.FindWithTag (GameContstants.NINJA_TAG_NAME);
		// Clamps y to between a third and nine tenths of the screen height: with a height of 600
		// the band is 200 to 540, so a ninja at 100 puts the popup at 200.
		try {
			yPos = ninjaObject.transform.position.y;
			if (yPos < GScreen.height/3f ) {
				yPos = GScreen.height/3f;
			} else if (yPos > GScreen.height - GScreen.height/10f) {
				yPos = GScreen.height - GScreen.height/10f;
			}
		} catch(System.Exception) {
			yPos = GScreen.height/2f;
		}
		
		initialPos = new Vector3 (xPos, yPos, zPos);
		this.transform.position = initialPos;
		
		MusicManager.GetInstance ().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.COMBO), 1f);
		// Grows to 1.5 times fontScale in 0.2 s, while MoveUp below waits 0.5 s before rising.
		iTween.ScaleTo(gameObject, iTween.Hash(
			"x", fontScale*1.5, "y", fontScale*1.5, "z", fontScale*1.5,
			"time", 0.2,
			"easetype", iTween.EaseType.easeOutQuad));
		MoveUp();
	}

	void ScaleToNormal() {
		 iTween.ScaleTo(gameObject, iTween.Hash(
			"x", fontScale, "y", fontScale, "z", fontScale,
			"time", 0.2,
			"easetype", iTween.EaseType.easeInQuad));
	}

	void MoveUp(){ 
		float toY = transform.position.y + GScreen.height/6;
		iTween.MoveTo(gameObject, iTween.Hash(
			"y", toY, 
			"delay", 0.5,
			"time", 0.4,			
			"onComplete", "DestroyObject",
			"easetype", iTween.EaseType.linear
		));
	}
	
	void DestroyObject(){ Destroy(gameObject); }
}
