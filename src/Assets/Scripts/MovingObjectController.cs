/*
 * Base for objects that cross the screen horizontally. Start places the object just off the edge
 * it starts from, and Update moves it ObjectSpeed units per second until it is past the far edge,
 * then unregisters and destroys it.
 */
using UnityEngine;

public abstract class MovingObjectController : MonoBehaviour
{
	protected ItemSpawnManager itemSpawnManager;

	protected float _objectWidth;
	protected bool _left;
	protected float _objectSpeed;
	private float _objectY;

	public float ObjectWidth{ get { return _objectWidth; } set { _objectWidth = value; } }
	public bool Left{ get { return _left; } set { _left = value; } }
	public float ObjectSpeed{ get { return _objectSpeed; } set { _objectSpeed = value;} }
	public float ObjectY{ get { return _objectY; } set { _objectY = value; } }

	protected void Start ()
	{
		itemSpawnManager = GameObject.Find ("game_manager").GetComponent<ItemSpawnManager> ();

		PreSetPosition ();
	}

	public void PreSetPosition()
	{
		float xPos = Left ? -_objectWidth : GScreen.width + _objectWidth;
		// Zero means no height was set, so one is drawn from the middle third of the screen.
		if (ObjectY == 0) {
			ObjectY = Random.Range (GScreen.height / 3, GScreen.height * 2 / 3);
		}

		transform.position = new Vector3 (xPos, ObjectY, transform.position.z);
	}

	protected void Update ()
	{
		if (CheckOutOfScreen()) {
			itemSpawnManager.RemoveItem (this.gameObject);
			Destroy (gameObject);
			return;
		}

		float speedPerSecond = _objectSpeed * Time.deltaTime;

		if (Left) {
			transform.Translate (Vector3.right * speedPerSecond);
		} else {
			transform.Translate (Vector3.left * speedPerSecond);
		}
	}

	protected bool CheckOutOfScreen ()
	{
		var xPos = transform.position.x;
		if (Left) {
			// With an 800 wide screen and a width of 50, a Left object starts at x -50 and counts
			// as out once x passes 900.
			return xPos > GScreen.width + _objectWidth * 2;
		} else {
			return xPos < -_objectWidth * 2;
		}
	}
}
