/*
 * Moves a decoration sideways like any moving object, but when it leaves the screen it reports
 * itself and its type to DecoManager instead of being removed and destroyed.
 */
using UnityEngine;

public class DecoMovingObjectController : MovingObjectController {
	bool isDecoMovedNotified = false;
	DecoManager.MovingDecoType _type;
	public DecoManager.MovingDecoType Type { get { return _type; } set { _type = value; } }

	protected new void Update ()
	{
		if (CheckOutOfScreen()) {
			GameObject.Find ("game_manager").GetComponent<DecoManager>().DecoMoved(this, Type);
			return;
		}
		
		float speedPerSecond = _objectSpeed * Time.deltaTime;
		
		if (Left) {
			transform.Translate (Vector3.right * speedPerSecond);
		} else {
			transform.Translate (Vector3.left * speedPerSecond);
		}
	}
}
