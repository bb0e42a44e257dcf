/*
 * Runs the air tunnel effect. On Awake it spreads its upper and lower halves apart, slides itself
 * to mid-screen and makes the halves bob. Update then spawns trail objects at random heights
 * between the two halves every 0.2 seconds. Each trail is kept in a linked list and counted, and
 * AirTrailController calls RemoveTrail when a trail finishes its flight. InitDestroyTunnel stops
 * spawning, destroys the remaining trails and slides the tunnel off screen before destroying it.
 */
using UnityEngine;
using System.Collections.Generic;

public class AirTunnelController : MonoBehaviour {

	public GameObject trailPrefab;

	tk2dSprite upperSprite;
	tk2dSprite lowerSprite;

	bool _left = true;

	float _upperY;
	float _lowerY;

	int _trailsCount;

	/// <summary>
	/// Spawning is allowed while TrailCount is at most this value, so up to one more trail than
	/// this can be alive.
	/// </summary>
	static int MAX_TRAILS_COUNT = 10;

	LinkedList<GameObject> trails;

	public float UpperY{ get { return _upperY; } }
	public float LowerY{ get { return _lowerY; } }

	public int TrailCount { get { return _trailsCount; } set { _trailsCount = value; } }
	public bool Left { get { return _left; } set { _left = value; } }

	float spawnElapsedTime = 0;
	bool spawnTrails = true;

	void Awake()
	{
		trails = new LinkedList<GameObject> ();

		var sprites = GetComponentsInChildren<tk2dSprite> ();
		foreach (var sprite in sprites) {
			if (sprite.gameObject.name.StartsWith ("tunnel_down")) {
				lowerSprite = sprite;
			} else if (sprite.gameObject.name.StartsWith ("tunnel_up")) {
				upperSprite = sprite;
			}
		}
		
		// Each half is pushed outward by its own full height before any tween starts.
		var upperHeight = upperSprite.GetBounds().size.y;
		var lowerHeight = lowerSprite.GetBounds().size.y;
		
		upperSprite.gameObject.transform.position = new Vector3(upperSprite.gameObject.transform.position.x, upperSprite.gameObject.transform.position.y + upperHeight, upperSprite.gameObject.transform.position.z);
		lowerSprite.gameObject.transform.position = new Vector3(lowerSprite.gameObject.transform.position.x, lowerSprite.gameObject.transform.position.y - lowerHeight, lowerSprite.gameObject.transform.position.z);
		
		iTween.MoveTo(gameObject, iTween.Hash("x", GScreen.width / 2, "time", 1));
		iTween.MoveTo(upperSprite.gameObject, iTween.Hash("y", upperSprite.gameObject.transform.position.y - 10, "time", 3, "delay", 1,"looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInOutQuad));
		iTween.MoveTo(lowerSprite.gameObject, iTween.Hash("y", lowerSprite.gameObject.transform.position.y + 10, "time", 3, "delay", 1,"looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInOutQuad));

		// The trail band is fixed here from the shifted positions, so the later bobbing does not
		// change it.
		_upperY = upperSprite.gameObject.transform.position.y + upperHeight / 2;
		_lowerY = lowerSprite.gameObject.transform.position.y - lowerHeight / 2;

		Debug.Log ("Tunnel upperY -> " + _upperY);
		Debug.Log ("Tunnel lowerY -> " + _lowerY);
	}
	
	// Update is called once per frame
	void Update () {
		spawnElapsedTime += Time.deltaTime;

		if (!spawnTrails)
			return;

		if (spawnElapsedTime > 0.2) {
			spawnElapsedTime = 0;
			// A full count skips this tick but still resets the timer, so the next try waits
			// another 0.2 seconds.
			if (TrailCount <= MAX_TRAILS_COUNT) {
				TrailCount++;
				SpawnTrail ();
			}
		}
	}

	void SpawnTrail ()
	{
		var yPos = Random.Range (_lowerY, _upperY);
		var xPos = Left ? Random.Range(-1000, -1500) : Random.Range (1000, 1500);
		var spawnPos = new Vector3 (xPos, yPos, 70);

		var newTrail = Instantiate (trailPrefab, spawnPos, Quaternion.identity) as GameObject;
		newTrail.GetComponent<AirTrailController> ().Left = Left;
		trails.AddLast (newTrail);
		
	}

	public void InitDestroyTunnel ()
	{
		spawnTrails = false;

		foreach (var trail in trails) {
			if (trail != null) {
				Destroy (trail);
			}
		}

		iTween.Stop (upperSprite.gameObject);
		iTween.Stop (lowerSprite.gameObject);

		iTween.MoveTo (gameObject, iTween.Hash("x", Left ? GScreen.width * 5 / 2 : -GScreen.width, "time", 1, "onComplete", "DestroyTunnel"));
	}

	void DestroyTunnel ()
	{
		Destroy (gameObject);
	}

	/// <summary>
	/// The parameter shadows the component's own gameObject; a null argument still decrements the
	/// count.
	/// </summary>
	public void RemoveTrail (GameObject gameObject)
	{
		if (gameObject != null) {
			trails.Remove(gameObject);
		}

		TrailCount--;
	}
}
