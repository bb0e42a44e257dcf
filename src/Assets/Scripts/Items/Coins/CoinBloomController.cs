/*
 * Spawns a burst of coins around its own position. SetBloom stores the point values and must be
 * called before Start runs. Start places a master coin at the center and measures it. A coroutine
 * then adds six coins worth coinPoints, one interval apart: a left and right pair, then an upper
 * pair and a lower pair. Every coin is registered with ItemSpawnManager, and the bloom object
 * unregisters and destroys itself after the last one.
 */
using UnityEngine;
using System.Collections;

public class CoinBloomController : MonoBehaviour {

	private ItemSpawnManager spawnManager;

	public GameObject coinBronzePrefab;
	public GameObject coinSilverPrefab;
	public GameObject coinGoldPrefab;
	public GameObject diamondPrefab;

	private int masterCoinPoints;
	private int coinPoints;
	private float baseWidth;
	private float baseHeight;

	public void SetBloom (int _masterCoinPoints, int _coinPoints)
	{
		masterCoinPoints = _masterCoinPoints;
		coinPoints = _coinPoints;
	}

	/// <summary>
	/// Maps 1, 2, 5 and 10 points to the bronze, silver, gold and diamond prefabs; any other value
	/// falls back to silver.
	/// </summary>
	public GameObject GetCoinPrefabByPoints (int points)
	{
		if (points == 1)
			return coinBronzePrefab;
		else if (points == 2)
			return coinSilverPrefab;
		else if (points == 5)
			return coinGoldPrefab;
		else if (points == 10)
			return diamondPrefab;
		else
			return coinSilverPrefab;
	}

	void Awake ()
	{
		spawnManager = GameObject.Find("game_manager").GetComponent<ItemSpawnManager> ();
	}

	void Start () {
		var master = Instantiate (GetCoinPrefabByPoints(masterCoinPoints), transform.position, Quaternion.identity) as GameObject;
		spawnManager.AddItem (master);
		master.GetComponent<CoinController> ().CoinPoints = masterCoinPoints;
		var masterSprite = master.GetComponent<tk2dSprite> ();
		var bounds = masterSprite.GetBounds ().size;
		// The spacing unit is the master coin's size times the armor-in-bubble scale factor.
		baseWidth = bounds.x * PortingHelper.GetArmorInBubbleScale ();
		baseHeight = bounds.y * PortingHelper.GetArmorInBubbleScale ();

		// The position is captured now, so moving the bloom object later does not shift the
		// pattern.
		StartCoroutine (BloomCoins (transform.position));
	}
	

	IEnumerator BloomCoins (Vector3 parentPosition)
	{

		GameObject coinPrefab = GetCoinPrefabByPoints (coinPoints);

		yield return new WaitForSeconds (GameContstants.COIN_BLOOM_APPEAR_INTERVAL);
		// With a 40 by 40 unit and center (100, 200), the side coins land at x 40 and 160, and the
		// four corner coins at x 73.3 and 126.7 and y 160 and 240.
		Vector3 lPos = new Vector3 (parentPosition.x - baseWidth * 3 / 2, parentPosition.y, parentPosition.z);
		var l = Instantiate (coinPrefab, lPos, Quaternion.identity) as GameObject;
		l.GetComponent<CoinController> ().CoinPoints = coinPoints;
		spawnManager.AddItem (l);

		yield return new WaitForSeconds (GameContstants.COIN_BLOOM_APPEAR_INTERVAL);
		Vector3 rPos = new Vector3 (parentPosition.x + baseWidth * 3 / 2, parentPosition.y, parentPosition.z);
		var r = Instantiate (coinPrefab, rPos, Quaternion.identity) as GameObject;
		r.GetComponent<CoinController> ().CoinPoints = coinPoints;
		spawnManager.AddItem (r);

		yield return new WaitForSeconds (GameContstants.COIN_BLOOM_APPEAR_INTERVAL);
		Vector3 ulPos = new Vector3 (parentPosition.x - baseWidth * 2 / 3, parentPosition.y + baseHeight, parentPosition.z);
		var ul = Instantiate (coinPrefab, ulPos, Quaternion.identity) as GameObject;
		ul.GetComponent<CoinController> ().CoinPoints = coinPoints;
		spawnManager.AddItem (ul);
		
		yield return new WaitForSeconds (GameContstants.COIN_BLOOM_APPEAR_INTERVAL);
		Vector3 urPos = new Vector3 (parentPosition.x + baseWidth * 2 / 3, parentPosition.y + baseHeight, parentPosition.z);
		var ur = Instantiate (coinPrefab, urPos, Quaternion.identity) as GameObject;
		ur.GetComponent<CoinController> ().CoinPoints = coinPoints;
		spawnManager.AddItem (ur);

		yield return new WaitForSeconds (GameContstants.COIN_BLOOM_APPEAR_INTERVAL);
		Vector3 blPos = new Vector3 (parentPosition.x - baseWidth * 2 / 3, parentPosition.y - baseHeight, parentPosition.z);
		var bl = Instantiate (coinPrefab, blPos, Quaternion.identity) as GameObject;
		bl.GetComponent<CoinController> ().CoinPoints = coinPoints;
		spawnManager.AddItem (bl);
		
		yield return new WaitForSeconds (GameContstants.COIN_BLOOM_APPEAR_INTERVAL);
		Vector3 brPos = new Vector3 (parentPosition.x + baseWidth * 2 / 3, parentPosition.y - baseHeight, parentPosition.z);
		var br = Instantiate (coinPrefab, brPos, Quaternion.identity) as GameObject;
		br.GetComponent<CoinController> ().CoinPoints = coinPoints;
		spawnManager.AddItem (br);

		// The whole burst takes six COIN_BLOOM_APPEAR_INTERVAL waits before the bloom object goes
		// away.
		spawnManager.RemoveItem (gameObject);
		Destroy (gameObject);
	}
}
