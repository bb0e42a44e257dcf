using UnityEngine;

/// <summary>
/// A sprite that crosses the screen spinning and is removed once it has left.
/// </summary>
public abstract class MovableSpriteController : MonoBehaviour {
	
	protected tk2dSprite sprite;
	protected Vector3 size;
	
	protected bool _onRight; // Flag of entry dierection from right or left.
	
	protected ItemSpawnManager itemSpawnManager;
	
	public bool OnRight {
		set {
			_onRight = value;
		}
	}
	
	protected void Start () {
		// Get sprite reference.
		sprite = GetComponent<tk2dSprite>();
		
		// Sprite size.
		size = sprite.GetBounds().size;
		
		itemSpawnManager = GameObject.Find("game_manager").GetComponent<ItemSpawnManager>();
		
		// Diagonal position.
		float hPos = 70;
		// Starts at a y between 350 and 750 and a depth of 70.
		float randomHPos = Random.Range(350f, 750f);
		
		// Initial posittion of the sprite.
		if (_onRight) {
			float posX = 0 - 100;
			transform.position = new Vector3(posX, randomHPos, hPos);
		}
		else {
			float posX = GScreen.width + 100;
			transform.position = new Vector3(posX, randomHPos, hPos);
		}
	}
	
	protected void Update () {
		
		// If fell off screen removeObject.
		if (CheckOutOfScreen()) {
			// Destroy takes effect at the end of the frame, so the moves below still run this
			// frame.
			itemSpawnManager.RemoveItem(gameObject);
			if (gameObject != null) {
				Destroy(gameObject);
			}
		}
		
		// Moves 100 units and turns 400 degrees per second.
		float spearSpeed = 100 * Time.deltaTime;
		
		// Check direction and move accordingly
		if (_onRight) {
			transform.Rotate(Vector3.back * Time.deltaTime * 400);
			transform.Translate(Vector3.right * spearSpeed, Space.World);
		}
		else {
			transform.Rotate(Vector3.forward * Time.deltaTime * 400);
			transform.Translate(Vector3.left * spearSpeed, Space.World);
		}
	}
	
	// Checks out of screen
	protected bool CheckOutOfScreen() {
		float posX = transform.position.x;
		
		if (_onRight) {
			// Out once the centre is half a width beyond the far edge.
			if (posX > GScreen.width + (size.x / 2)) {
				return true;
			}
			else {
				return false;
			}
		}
		else {
			if (posX < (0 - (size.x / 2))) {
				return true;
			}
			else {
				return false;
			}
		}
	}
}
