/*
 * Gives a sprite an endless idle bob, started in Awake; subclasses reuse lanternSprite and height.
 */
using UnityEngine;

public class LanternLabelController : MonoBehaviour {

	protected tk2dSprite lanternSprite;

	protected float height;

	// Use this for initialization
	protected void Awake () {
		lanternSprite = GetComponent<tk2dSprite>();
		height = lanternSprite.GetBounds().size.y;

		MoveLantern();
	}

	public void MoveLantern() {
			// The integer Range returns 0 to 9, so values 6 to 9 move up and 0 to 5 move down. The
			// duration is 3, 4 or 5 seconds, and the amplitude is height/15.
			float random = Random.Range(0,10);
			int dir = random > 5 ? 1 : -1;
			
			float dest = transform.position.y + dir * height/15.0f;
			float seconds =  Random.Range(3, 6);

			iTween.MoveTo (gameObject, iTween.Hash("y", dest, "time", seconds, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInOutQuad));
	}

}
