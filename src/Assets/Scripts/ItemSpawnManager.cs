/*
 * Spawns collectibles, bonuses, obstacles and platforms on their own timers each frame while
 * spawning is on. Each kind adds frame time to a private timer. When the timer passes that kind's
 * current interval in SpawnParams, it instantiates a prefab at a random position, resets the timer
 * and picks a new interval. Many kinds wait until HudManager.STATIC_POINTS reaches a threshold,
 * and cash intervals shrink as ONE_LIFE_POINTS grows within one life. Every spawned object is
 * tracked so an impale can destroy them all, and ninja events switch spawning and the
 * once-per-life flags. Coin bloom, air tunnel and touch-placed lanterns are driven from here too.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemSpawnManager : MonoBehaviour, INinjaListener, ITouchListener {

	public GameObject coinBronzePrefab;
	public GameObject coinSilverPrefab;
	public GameObject coinGoldPrefab;
	public GameObject diamondPrefab;
	public GameObject goldBarPrefab;
	public GameObject magnetPrefab;
	public GameObject lanternBonusPrefab;
	public GameObject lanternPrefab;
	public GameObject heartPrefab;
	public GameObject pursePrefab;
	public GameObject coinBloomerPrefab;
	public GameObject armorPrefab;
	public GameObject gravityOffPrefab;
	public GameObject burgerPrefab;
	public GameObject beerPrefab;
	public GameObject heavyPrefab;
	public GameObject fanPrefab;
	public GameObject airTunnelPrefab;
	private GameObject airTunnel;
	public GameObject shurikenPrefab;
	public GameObject brickPlatform1Prefab;
	public GameObject brickPlatform2Prefab;
	public GameObject brickPlatform3Prefab;
	
	
	/// <summary>
	/// Points earned in the current life. HudManager raises it, and NinjaSpawned and NinjaImpaled
	/// set it back to zero. ONE_LIFE_POINTS_MAX is the point count at which cash intervals reach
	/// their minimum.
	/// </summary>
	public static float ONE_LIFE_POINTS = 0;
	public static float ONE_LIFE_POINTS_MAX = 2000;
	
	private float bronzeTime          = 0;
	private float silverTime          = 0;
	private float goldTime            = 0;
	private float diamondTime         = 0;
	private float barTime             = 0;
	private float coinBloomTime       = 0;
	private float magnetTime          = 0;
	private float purseTime           = 0;
	/// <summary>
	/// Static once-per-life flags: a set flag blocks further spawns of that kind until an impale
	/// clears it.
	/// </summary>
	public static bool GOLD_BAR_SPAWNED = false;
	private float heartTime           = 0;
	private float lanternTime         = 0;
	public static bool LANTERN_SPAWNED = false;
	private float heavyTime           = 0;
	private float armorTime           = 0;
	public static bool ARMOR_SPAWNED = false;
	private float depBonusTime        = 0;
	private int depBonusCount         = 0;
	private float depObstTime         = 0;
	private int depObstCount          = 0;
	private float platformTime        = 0;
	
	
	/// <summary>
	/// Every object spawned or added from outside, kept so NinjaImpaled can destroy them and
	/// getAttractiveItems can search them.
	/// </summary>
	private LinkedList<GameObject> items = new LinkedList<GameObject>();
	private bool spawnItems = true;
	private bool _coinBloom = false;
	
	private bool _lanternEnabled = false;
	private bool onRight = true;
	
	/// <summary>
	/// Position 1 to 4 in the coin bloom cycle of SpawnCoinBloom.
	/// </summary>
	private int coinBloomIndex = 1;
	
	public bool CoinBloom {
		get {
			return _coinBloom;
		} 
		set {
			_coinBloom = value;
		}
	}
	
	public bool LanternEnabled {
		get {
			return _lanternEnabled;
		} 
		set {
			this._lanternEnabled = value;
		}
	}
	
	/// <summary>
	/// Straight line from defaultValue at 0 points to minValue at ONE_LIFE_POINTS_MAX, with no
	/// randomness. Example with default 2, min 1 and 1000 points: b = -1/2000, value = -0.5 + 2 =
	/// 1.5. From 2000 points up, y is capped and the value stays at minValue.
	/// </summary>
	private static float GetRandValueForCashLinear(float defaultValue, float minValue) {
		
		float a = defaultValue;
		float b = (minValue - defaultValue) / ONE_LIFE_POINTS_MAX;
		
		float y = ONE_LIFE_POINTS >= ONE_LIFE_POINTS_MAX ? ONE_LIFE_POINTS_MAX : ONE_LIFE_POINTS;
	
		float value = b * y + a;	
		
		if (value < minValue) {
			value = minValue;
		}
		return value;
	}
	
	private HudManager hudManager;
	private GameManager gameManager;
	
	/// <summary>
	/// Looks up the HUD and game manager by scene name. Touched uses hudManager, so it depends on
	/// this having run.
	/// </summary>
	private void Start() {
		GameObject hudControl = GameObject.Find("game_hud");
    	hudManager = hudControl.GetComponent<HudManager>();
    	
    	gameManager = GameObject.Find("game_manager").GetComponent<GameManager>();
	}
	
	/// <summary>
	/// Returns a value from half below to a third above the default, for example 3 to 8 for a
	/// default of 6.
	/// </summary>
	private static float GetRandValueForCash(float defaultValue) {
		return defaultValue + UnityEngine.Random.Range(-defaultValue / 2, defaultValue / 3);
	}
	
	/// <summary>
	/// Coin point values go 1, 2, 5 and 10 from bronze to diamond. barTime grows here but is not
	/// compared. Gold bars come only through SpawnGoldBar.
	/// </summary>
	private void SpawnCashItems(float deltaTime) {
		bronzeTime += deltaTime;
		silverTime += deltaTime;
		goldTime   += deltaTime;
		diamondTime+= deltaTime;
		barTime+= deltaTime;
		
		if (bronzeTime > SpawnParams.SPAWN_BRONZE && spawnItems) 
		{
			bronzeTime = 0;
			SpawnParams.SPAWN_BRONZE = GetRandValueForCashLinear(SpawnParams.SPAWN_BRONZE_DFLT, SpawnParams.SPAWN_BRONZE_MIN); 
			SpawnCoinItem(coinBronzePrefab, 1);
		}
		
		if (silverTime > SpawnParams.SPAWN_SILVER && spawnItems) {
			silverTime = 0;
			SpawnParams.SPAWN_SILVER = GetRandValueForCashLinear(SpawnParams.SPAWN_SILVER_DFLT, SpawnParams.SPAWN_SILVER_MIN);
			SpawnCoinItem(coinSilverPrefab, 2);
		}
		
		if (goldTime > SpawnParams.SPAWN_GOLD && spawnItems) {
			goldTime = 0;
			SpawnParams.SPAWN_GOLD = GetRandValueForCashLinear(SpawnParams.SPAWN_GOLD_DFLT, SpawnParams.SPAWN_GOLD_MIN);
			SpawnCoinItem(coinGoldPrefab, 5);
		}
		
		if (diamondTime > SpawnParams.SPAWN_DIAMOND && spawnItems) {
			diamondTime = 0;
			SpawnParams.SPAWN_DIAMOND = GetRandValueForCashLinear(SpawnParams.SPAWN_DIAMOND_DFLT, SpawnParams.SPAWN_DIAMOND_MIN);
			SpawnCoinItem(diamondPrefab, 10);
		}
	}
	
	/// <summary>
	/// coinBloomTime keeps growing while CoinBloom is off, so the first bloom after
	/// ActivateCoinBloom can spawn on the very next frame. The cycle gives (master, child) points
	/// of (2,1), (5,2), (10,5) and (10,10), then starts again.
	/// </summary>
	private void SpawnCoinBloom(float deltaTime) {
		coinBloomTime += deltaTime;
		
		if (CoinBloom && coinBloomTime > SpawnParams.SPAWN_COIN_BLOOM) {
			
			coinBloomTime = 0;
			SpawnParams.SPAWN_COIN_BLOOM = GetRandValue(SpawnParams.SPAWN_COIN_BLOOM_DFLT);
			if (coinBloomIndex == 1) {
				SpawnCoinBloomItem(coinBloomerPrefab, 2, 1);
				coinBloomIndex++;
			}
			else if (coinBloomIndex == 2) {
				SpawnCoinBloomItem(coinBloomerPrefab, 5, 2);
				coinBloomIndex++;
			}
			else if (coinBloomIndex == 3) {
				SpawnCoinBloomItem(coinBloomerPrefab, 10, 5);
				coinBloomIndex++;
			}
			else if (coinBloomIndex == 4) {
				SpawnCoinBloomItem(coinBloomerPrefab, 10, 10);
				coinBloomIndex = 1;
			}
		}
	}
	
	/// <summary>
	/// Spawns one bloom with the given points right away, outside the timer and cycle, unless
	/// spawning is off.
	/// </summary>
	public void SpawnCoinBloomIndependently(int masterId, int childId) {
		
		if (spawnItems) { 
			SpawnCoinBloomItem(coinBloomerPrefab, masterId, childId);
		}
	}
	
	/// <summary>
	/// Returns a value within a quarter of the default either way, for example 3 to 5 for a default
	/// of 4.
	/// </summary>
	private static float GetRandValue(float defaultValue) {
		return defaultValue + UnityEngine.Random.Range(-defaultValue / 4, defaultValue / 4);
	}
	
	/// <summary>
	/// Returns true only when a magnet was spawned. The timer runs from the threshold on, but a
	/// spawn also needs a score strictly above it, so at exactly the threshold time builds up
	/// without a spawn.
	/// </summary>
	private bool SpawnMagnet(float deltaTime) 
	{
		if (HudManager.STATIC_POINTS < SpawnParams.SPAWN_MAGNET_POINTS) {
			return false;
		}
		magnetTime += deltaTime;
		if (magnetTime > SpawnParams.SPAWN_MAGNET && HudManager.STATIC_POINTS > SpawnParams.SPAWN_MAGNET_POINTS) {
			magnetTime = 0;
			SpawnParams.SPAWN_MAGNET = GetRandValue(SpawnParams.SPAWN_MAGNET_DFLT);
			SpawnItem(magnetPrefab);
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Returns true when a purse was spawned; Update then skips the magnet for that frame.
	/// </summary>
	private bool SpawnPurse(float deltaTime) 
	{
		
		if (HudManager.STATIC_POINTS < SpawnParams.SPAWN_PURSE_POINTS) {
			return false;
		}
		
		purseTime += deltaTime;
		if (purseTime > SpawnParams.SPAWN_PURSE) {
			purseTime = 0;
			SpawnParams.SPAWN_PURSE = GetRandValue(SpawnParams.SPAWN_PURSE_DFLT);
			SpawnItem(pursePrefab);
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Places one gold bar, at depth 132, per life. The flag also stops SpawnPlatform until
	/// NinjaSpawned or NinjaImpaled clears it.
	/// </summary>
	public void SpawnGoldBar() {
		
		if (ItemSpawnManager.GOLD_BAR_SPAWNED == false && spawnItems)
		{
			SpawnItem(goldBarPrefab, 132);
			ItemSpawnManager.GOLD_BAR_SPAWNED = true;
		}
	}
	
	private void SpawnHeart(float deltaTime) {
		
		if (HudManager.STATIC_POINTS < SpawnParams.SPAWN_HEART_POINTS) {
			return;
		}
	
		heartTime += deltaTime;
		if (heartTime > SpawnParams.SPAWN_HEART) {
			heartTime = 0;
			SpawnParams.SPAWN_HEART = GetRandValue(SpawnParams.SPAWN_HEART_DFLT);
			SpawnItem(heartPrefab);
		}
	}
	
	/// <summary>
	/// Returns a value within half of the default either way, for example 5 to 15 for a default of
	/// 10.
	/// </summary>
	private static float GetRandValueForLantern(float defaultValue) {
		return defaultValue + UnityEngine.Random.Range(-defaultValue / 2, defaultValue / 2);
	}
	
	/// <summary>
	/// Only one lantern bonus per life, cleared only by NinjaImpaled. Its count is 5 in the
	/// village, 8 in the forest and 12 in the volcano, passed on as LanternNum.
	/// </summary>
	private void SpawnLantern(float deltaTime) {
		
		if (LANTERN_SPAWNED) {
			return;
		}
		
		if (HudManager.STATIC_POINTS < SpawnParams.SPAWN_LANTERN_POINTS) {
			return;
		}
	
		lanternTime += deltaTime;
		if (lanternTime > SpawnParams.SPAWN_LANTERN) 
		{
			LANTERN_SPAWNED = true;
			lanternTime = 0;
			SpawnParams.SPAWN_LANTERN = GetRandValueForLantern(SpawnParams.SPAWN_LANTERN_DFLT);
			
			int minPoints = 5;
			if (GameManager.Episode == GameManager.EpisodeType.VILLAGE) {
				minPoints = 5;
			}
			else if (GameManager.Episode == GameManager.EpisodeType.FORREST) {
				minPoints = 8;
			}
			else if (GameManager.Episode == GameManager.EpisodeType.VOLCANO) {
				minPoints = 12;
			}
			
			SpawnLanternItem(lanternBonusPrefab, minPoints);
		}
	}
	
	private void SpawnHeavy(float deltaTime) 
	{
		if (HudManager.STATIC_POINTS < SpawnParams.SPAWN_HEAVY_POINTS) {
			return;
		}
		
		heavyTime += deltaTime;
		if (heavyTime > SpawnParams.SPAWN_HEAVY) {
			heavyTime = 0;
			SpawnParams.SPAWN_HEAVY = GetRandValue(SpawnParams.SPAWN_HEAVY_DFLT);
			SpawnItem(heavyPrefab);
		}
	}
	
	/// <summary>
	/// Armor spawns only in the volcano and at most once per life; NinjaImpaled clears
	/// ARMOR_SPAWNED.
	/// </summary>
	private void SpawnArmor(float deltaTime) {
		
		if (!GameManager.isVolcano()) {
			return;
		}
		
		if (ARMOR_SPAWNED) {
			return;
		}
		
		if (HudManager.STATIC_POINTS < SpawnParams.SPAWN_ARMOR_POINTS) {
			return;
		}
		
		armorTime += deltaTime;
		if (armorTime > SpawnParams.SPAWN_ARMOR) {
			armorTime = 0;
			SpawnParams.SPAWN_ARMOR = GetRandValue(SpawnParams.SPAWN_ARMOR_DFLT);
			SpawnItem(armorPrefab);
			ARMOR_SPAWNED = true;
		}
	}
	
	/// <summary>
	/// In the village only burgers spawn, at twice the random interval. Elsewhere burger and
	/// gravity-off alternate, with depBonusCount going 0, 1 and back to 0.
	/// </summary>
	private void SpawnDependentBonuses(float deltaTime) {
	
		if (HudManager.STATIC_POINTS < SpawnParams.SPAWN_DEP_BONUS_POINTS) {
			return;
		}
		
		depBonusTime += deltaTime;
		if (depBonusTime > SpawnParams.SPAWN_DEP_BONUS) {
			depBonusTime = 0;
			
			if (GameManager.isVillage()) {
				SpawnParams.SPAWN_DEP_BONUS = 2 * GetRandValue(SpawnParams.SPAWN_DEP_BONUS_DFLT);
				SpawnItem(burgerPrefab);
			}
			else 
			{
				SpawnParams.SPAWN_DEP_BONUS = GetRandValue(SpawnParams.SPAWN_DEP_BONUS_DFLT);
				
				if (depBonusCount == 0) {
					SpawnItem(burgerPrefab);
					depBonusCount++;
				}
				else if (depBonusCount == 1) {
					SpawnItem(gravityOffPrefab);
					depBonusCount++;
				}
				
				if (depBonusCount == 2) {
					depBonusCount = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// The obstacle mix depends on the episode. Village: beer only, at 2.5 times the interval.
	/// Forest: fan then beer, at 1.3 times. Volcano: the cycle shuriken, beer, shuriken, fan. In
	/// any other episode the timer resets but nothing spawns and the interval is kept.
	/// </summary>
	private void SpawnDependentObstacles(float deltaTime) {
		if (HudManager.STATIC_POINTS < SpawnParams.SPAWN_DEP_OBST_POINTS) {
			return;
		}
		
		depObstTime += deltaTime;
		if (depObstTime > SpawnParams.SPAWN_DEP_OBST) {
			depObstTime = 0;
			
			if (GameManager.isVillage()) {
				SpawnParams.SPAWN_DEP_OBST = 2.5f * GetRandValue(SpawnParams.SPAWN_DEP_OBST_DFLT);
				SpawnItem(beerPrefab);
			}
			else if (GameManager.isForrest()) {
				SpawnParams.SPAWN_DEP_OBST = 1.3f * GetRandValue(SpawnParams.SPAWN_DEP_OBST_DFLT);
				if (depObstCount == 0) {
					SpawnItem(fanPrefab);
					depObstCount++;
				}
				else if (depObstCount == 1) {
					SpawnItem(beerPrefab);
					depObstCount++;
				}
				
				if (depObstCount == 2) {
					depObstCount = 0;
				}
			}
			else if (GameManager.isVolcano()) {
				
				SpawnParams.SPAWN_DEP_OBST = GetRandValue(SpawnParams.SPAWN_DEP_OBST_DFLT);
				
				if (depObstCount == 0) {
					SpawnItem(shurikenPrefab);
					depObstCount++;
				}
				else if (depObstCount == 1) {
					SpawnItem(beerPrefab);
					depObstCount++;
				}
				else if (depObstCount == 2) {
					SpawnItem(shurikenPrefab);
					depObstCount++;
				}
				else if (depObstCount == 3) {
					SpawnItem(fanPrefab);
					depObstCount++;
				}
				
				if (depObstCount == 4) {
					depObstCount = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// No platforms in the village or while a gold bar is active.
	/// </summary>
	private void SpawnPlatform(float deltaTime) 
	{
		if (ItemSpawnManager.GOLD_BAR_SPAWNED == true) {
			return;
		}
		
		if (GameManager.isVillage()) {
			return;
		}
	
		if (HudManager.STATIC_POINTS < SpawnParams.SPAWN_PLAT_POINTS) {
			return;
		}
		
		platformTime += deltaTime;
		
		if (platformTime > SpawnParams.SPAWN_PLAT) {
			platformTime = 0;
			SpawnParams.SPAWN_PLAT = GetRandValue(SpawnParams.SPAWN_PLAT_DFLT);
			
			// The integer Range excludes 30, so r is 0 to 29 and each of the three platforms
			// covers 10 values, a one-in-three chance each.
			int r = UnityEngine.Random.Range(0, 30);
			if (r < 10) {
				SpawnItem(brickPlatform1Prefab, 132);
			}
			else if (r >= 10 && r < 20) {
				SpawnItem(brickPlatform2Prefab, 132);
			}
			else if (r >= 20) {
				SpawnItem(brickPlatform3Prefab, 132);
			}
		}
	}
	
	/// <summary>
	/// All timers stop while spawning is off, so time after an impale is not counted. Purse is
	/// checked before magnet so that both never spawn in the same frame.
	/// </summary>
	private void Update() {
		
		if (!spawnItems) {
			return;
		}
	
		float deltaTime = Time.deltaTime;
		
		SpawnCashItems(deltaTime);
		SpawnCoinBloom(deltaTime);
		
		bool spawnedPurse = SpawnPurse(deltaTime);
		if (!spawnedPurse) {
			SpawnMagnet(deltaTime);
		}
		
		SpawnHeart(deltaTime);
		SpawnLantern(deltaTime);
		SpawnHeavy(deltaTime);
		SpawnArmor(deltaTime);
		SpawnDependentBonuses(deltaTime);
		SpawnDependentObstacles(deltaTime);
		SpawnPlatform(deltaTime);
	}
	
	/// <summary>
	/// Sets the bloom's points right after instantiating, before it is tracked.
	/// </summary>
	private void SpawnCoinBloomItem(GameObject coinBloomPrefab, int masterPoints, int childPoint) {
	
		Vector3 position = PortingHelper.GetRandomPosition(135);

		GameObject item = Instantiate(coinBloomPrefab, position, Quaternion.identity) as GameObject;
		
		CoinBloomController itemController = item.GetComponent<CoinBloomController>();
		itemController.SetBloom(masterPoints, childPoint);
		
		AddItem(item);
	}
	
	private void SpawnCoinItem(GameObject coinPrefab, int coinPoints) {
		
		Vector3 position = PortingHelper.GetRandomPosition(135);

		GameObject item = Instantiate(coinPrefab, position, Quaternion.identity) as GameObject;
		
		CoinController itemController = item.GetComponent<CoinController>();
		itemController.CoinPoints = coinPoints;
		
		AddItem(item);
	}
	
	/// <summary>
	/// LanternNum is the number of lanterns the player can still place by touch; Touched reads it
	/// down through DecrementLanternNum.
	/// </summary>
	private void SpawnLanternItem(GameObject lanternPrefab, int lanternNum) {
		Vector3 position = PortingHelper.GetRandomPositionForLantern(133);
		GameObject item = Instantiate(lanternPrefab, position, Quaternion.identity) as GameObject;
		
		LanternBonusController itemController = item.GetComponent<LanternBonusController>();
		itemController.LanternNum = lanternNum;
		
		AddItem(item);
	}
	
	/// <summary>
	/// Default spawn depth 120. Coins use 135, lantern bonus 133, and gold bar and platforms 132.
	/// </summary>
	private void SpawnItem(GameObject prefab) {
		SpawnItem(prefab, 120);
	}
	
	private void SpawnItem(GameObject prefab, float z) {
		Vector3 position = PortingHelper.GetRandomPosition(z);
		GameObject item = Instantiate(prefab, position, Quaternion.identity) as GameObject;
		AddItem(item);
	}
	
	/// <summary>
	/// Public so other objects can add or remove themselves. The list may still hold references to
	/// destroyed objects.
	/// </summary>
	public void AddItem(GameObject item) {
		items.AddLast(item);
	}
	
	public void RemoveItem(GameObject item) {
		items.Remove(item);
	}
	
	public void NinjaHit() {
	}
	
	/// <summary>
	/// Starts a new life: spawning on, per-life points zeroed and gold bar allowed again.
	/// </summary>
	public void NinjaSpawned() {
		spawnItems = true;
		
		ONE_LIFE_POINTS = 0;
		ItemSpawnManager.GOLD_BAR_SPAWNED = false;
	}
	
	/// <summary>
	/// Stops spawning, clears every per-life flag and the bloom and lantern modes, and destroys
	/// each tracked object.
	/// </summary>
	public void NinjaImpaled() {
		spawnItems = false;
		
		CoinBloom = false;
		LanternEnabled = false;
		GOLD_BAR_SPAWNED = false;
		LANTERN_SPAWNED = false;
		ARMOR_SPAWNED = false;
		ONE_LIFE_POINTS = 0;
		Debug.Log("************* ONE_LIFE_POINTS SET TO ZERO !!!!!");
		
		foreach (GameObject item in items) {
			Destroy(item);
		}
	}
	
	public void NinjaDestroyed() {
	}
	
	/// <summary>
	/// Builds a new list each call. The null test also skips destroyed objects, because Unity's ==
	/// reports them as null.
	/// </summary>
	public LinkedList<GameObject> getAttractiveItems() {
		LinkedList<GameObject> attractiveItems = new LinkedList<GameObject>();
		foreach (GameObject item in items) {
			if (item != null && item.tag == "attractive") {
				attractiveItems.AddLast(item);
			}
		}
		
		return attractiveItems;
	}
	
	/// <summary>
	/// Bloom stays on for COIN_BLOOM_LIVE_TIME seconds, then the coroutine switches it off.
	/// </summary>
	public void ActivateCoinBloom() {
		StartCoroutine(DoCoinBloom(SpawnParams.COIN_BLOOM_LIVE_TIME));
	}
	
	private IEnumerator DoCoinBloom(float coinBloomTime) {
		CoinBloom = true;
		
		yield return new WaitForSeconds(coinBloomTime);
		
		CoinBloom = false;
	}
	
	/// <summary>
	/// The integer Range gives 0 to 9, so the tunnel is on the left in half the cases. It starts
	/// off screen, half a screen width past the left edge or past the right edge, at a random
	/// height in the middle third. Left is set while the object is inactive and then it is
	/// activated.
	/// </summary>
	public void ActivateAirTunnel() 
	{
		bool isOnLeft = UnityEngine.Random.Range(0, 10) >= 5;
		
		Debug.Log("LEFT -> " + isOnLeft);
		
		float x = isOnLeft ? -GScreen.width/2 : GScreen.width*3/2;
		float y = UnityEngine.Random.Range(GScreen.height / 3, GScreen.height * 2/ 3);
		
		Vector3 position = new Vector3(x, y, 80f);
		airTunnel = Instantiate(airTunnelPrefab, position, Quaternion.identity) as GameObject;
		airTunnel.active = false;
		AirTunnelController controller = airTunnel.GetComponent<AirTunnelController>();
		controller.Left = isOnLeft;
		airTunnel.active = true;
		
		StartCoroutine(DoAirTunnel(GameContstants.AIR_TUNNEL_TIME, isOnLeft,
									controller.UpperY,
									controller.LowerY)
						);
		
		AddItem(airTunnel);
	}
	
	/// <summary>
	/// The ninja is looked up once at the start. If no ninja exists, the tunnel still runs its
	/// timer and is torn down at the end.
	/// </summary>
	private IEnumerator DoAirTunnel(float airTunnelTime, bool left, float upperY, float lowerY) {
		
		GameObject ninja = GameObject.FindWithTag(GameContstants.NINJA_TAG_NAME);
		if (ninja != null) {
			ninja.GetComponent<NinjaManager>().EnableAirTunnel(left, upperY, lowerY);
		}
		
		yield return new WaitForSeconds(airTunnelTime);
		
		if (ninja != null) {
			ninja.GetComponent<NinjaManager>().DisableAirTunnel();
		}
		
		// Reads the airTunnel field at the end, so it acts on the most recently created tunnel.
		if (airTunnel != null) {
			airTunnel.GetComponent<AirTunnelController>().InitDestroyTunnel();
		}
	}
	
	/// <summary>
	/// Only the start of a touch counts, and only while lantern mode is on. Pixels are scaled to
	/// game units; with Screen.width 1080 and GScreen.width 480, x = 540 becomes 240. Each touch
	/// uses up one lantern from the bonus. When the count reaches zero, or no lantern bonus is
	/// registered on the HUD, lantern mode turns off without placing one.
	/// </summary>
	public void Touched(TouchController.TouchObject touch) {
		if (touch.phase == TouchPhase.Began && LanternEnabled)
		{
			float x = touch.position.x * GScreen.width / Screen.width;
			float y = touch.position.y * GScreen.height / Screen.height;
			
			touch.position = new Vector3(x, y, 0);
			
			LanternBonusController lanternBonusController = hudManager.GetLanternBonusController();
			if (lanternBonusController != null) {
				int newValue = lanternBonusController.DecrementLanternNum();
				
				if (newValue > 0) {
					CreateLantern(touch.position, newValue);
				}
				else {
					LanternEnabled = false;
				}
			}
			else {
				LanternEnabled = false;
			}	
		}
	}
	
	/// <summary>
	/// Places a lantern from lanternPrefab, not the bonus prefab, at the touch point at depth 130,
	/// and tracks it so an impale removes it.
	/// </summary>
	private void CreateLantern(Vector3 position, int lanternValue) {
		
		Vector3 target = new Vector3(position.x, position.y, 130f);
		GameObject item = Instantiate(lanternPrefab, target, Quaternion.identity) as GameObject;
		
		LanternController itemController = item.GetComponent<LanternController>();
		itemController.LanternValue = lanternValue;
		
        AddItem(item); 
	}
}
