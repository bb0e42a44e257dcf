/*
 * Shows "+points" text at its spawn spot and applies the porting font scale. It then drifts up a
 * tenth of the screen in 0.5 s and destroys itself.
 */
using UnityEngine;

public class FlyingPointsController : MonoBehaviour {
	private int _points;
	public int Points {
		get { return _points;}
		set { _points = value; }
	}
	
	private tk2dTextMesh pointsText;
	private float fontScale;
	
	// Use this for initialization
	void Start() {
		// The text mesh must be on this same object, and Points must be set before Start runs for
		// the value to show.
		pointsText = GetComponent<tk2dTextMesh>();
		pointsText.text = "+"+Points;
		pointsText.Commit ();
		
		fontScale = PortingHelper.GetFontScale();
		if(fontScale != 1f) {
			gameObject.transform.localScale = new Vector3(fontScale,fontScale,fontScale);
		}
		MoveUp();
	}
	
	void ScaleToNormal() {
		 // Returning to fontScale chains straight into MoveUp when the tween completes.
		 iTween.ScaleTo(gameObject, iTween.Hash(
			"x", fontScale, "y", fontScale, "z", fontScale,
			"time", 0.2,
			"easetype", iTween.EaseType.easeInQuart,
			"onComplete", "MoveUp"
		));
	}

	void MoveUp(){ 
		float toY = transform.position.y + GScreen.height/10;
		iTween.MoveTo(gameObject, iTween.Hash(
			"y", toY, 
			"time", 0.5,			
			"onComplete", "DestroyObject",
			"easetype", iTween.EaseType.linear
		));
	}
	
	void DestroyObject(){ Destroy(gameObject); }
	
	void Update() { }
	
}
