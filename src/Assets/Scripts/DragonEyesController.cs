/*
 * Shifts the dragon's eyes to follow the ninja while one is alive, and puts them back at their
 * rest position when the ninja is destroyed.
 */
using UnityEngine;

public class DragonEyesController : MonoBehaviour, INinjaListener {

	Transform ninjaTransform;

	bool eyesMoving = false;

	Vector3 initialPos;

	Vector2 moveRange;

	bool firstNinjaSpawn = true;

	// Use this for initialization
	void Start () {
		initialPos = transform.position;

		moveRange = PortingHelper.GetDragonEyesRange ();
	}
	
	// Update is called once per frame
	void Update () {
		if (eyesMoving && ninjaTransform != null) {
			// With range (20, 10) and the ninja at the middle of an 800 by 600 screen, xPos is 10
			// and yPos is 5, so the eyes sit at rest x and 2.5 above rest y.
			var yPos = moveRange.y * ninjaTransform.position.y / Screen.height;
			var xPos = moveRange.x * ninjaTransform.position.x / Screen.width;

			transform.position = new Vector3(initialPos.x - moveRange.x / 2 + xPos, initialPos.y + yPos / 2, initialPos.z);
		}
	}

	#region INinjaListener implementation

	public void NinjaHit ()
	{
	}

	public void NinjaSpawned ()
	{
		ninjaTransform = GameObject.FindWithTag (GameContstants.NINJA_TAG_NAME).transform;

		if (firstNinjaSpawn) {
			initialPos = transform.position;
			firstNinjaSpawn = false;
		}

		if (ninjaTransform != null) {
			eyesMoving = true;
		}
	}

	public void NinjaImpaled ()
	{
	}

	public void NinjaDestroyed ()
	{
		eyesMoving = false;
		transform.position = initialPos;
	}

	#endregion
}
