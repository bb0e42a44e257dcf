/*
 * Keeps the player's ninja alive and moving. Taps and paddle bounces become angled upward forces,
 * which wait in a queue until the next physics step. Items switch the ninja's states: drunk, zero
 * gravity, heavy, magnet, burger and armor. Air tunnels change the shared Physics.gravity. Hits
 * from spikes or shurikens first strip armor pieces and then kill the ninja. Leaving the screen
 * destroys the ninja, and both outcomes are reported to GameManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NinjaManager : MonoBehaviour
{
	public GameObject puffAnimationPrefab;
	public GameObject puffStarPrefab;

	private GameManager manager;
	private IngameMusicStore ingameMusic;
	private HudManager hudManager;

	private tk2dSprite sprite;
	private tk2dSprite spriteDrunk;
	private tk2dSprite spriteKilled;
	private tk2dSprite currentSprite;
	private Vector3 spriteSize;
	private bool _alive;
	private bool _drunk;
	private bool _gravityOff;
	private bool _heavy;
	private Vector3 currentGravity;
	private ItemSpawnManager spawnManager;

	private bool airTunnelEnabled;
	private bool airApplied;
	private bool airLeft;
	private float upperTunnelY;
	private float lowerTunnelY;

	public GameObject armorPrefab;
	private GameObject armor;
	private bool armorEnabled;
	private int armorCount;

	private LinkedList<Vector3> forces = new LinkedList<Vector3>();

	private float ninjaScale;

	public bool Alive
	{
		get { return _alive; }
		set { _alive = value; }
	}
	
	public bool Drunk
	{
		get { return _drunk; }
	}
	
	public bool GravityOff
	{
		get { return _gravityOff; }
	}
	
	public bool Heavy
	{
		get { return _heavy; }
		set { _heavy = value; }
	}

	/// <summary>
	/// Scales the ninja for the current port and centres it on the virtual screen at depth 130.
	/// </summary>
	void Awake() {
		ninjaScale = PortingHelper.GetNinjaScale();

		if (ninjaScale != 1.0f) {
			transform.localScale = new Vector3(ninjaScale, ninjaScale, ninjaScale);
		}

		transform.position = new Vector3(GScreen.width/2, GScreen.height/2, 130); 
	}
	
	// Use this for initialization
	void Start ()
	{
		// Matches the child sprites by exact GameObject name, so renaming a child in the prefab
		// leaves its field null and makes SetForegroundSprite fail.
		tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite>();
		
		foreach (tk2dSprite s in sprites)
		{
			if (s.gameObject.name == "ninja_sprite")
				sprite = s;
			else if (s.gameObject.name == "ninja_drunk_sprite")
				spriteDrunk = s;
			else if (s.gameObject.name == "ninja_killed_sprite")
				spriteKilled = s;
		}
		
		spriteSize = sprite.GetBounds().size;
		SetForegroundSprite(0);
		gameObject.rigidbody.AddForce(Vector3.up * GameContstants.INIT_FORCE_VALUE, ForceMode.Force);
		
		GameObject gameManager = GameObject.Find("game_manager");
		manager = gameManager.GetComponent<GameManager>();
		spawnManager = gameManager.GetComponent<ItemSpawnManager>();
		ingameMusic = gameManager.GetComponent<IngameMusicStore>();
		hudManager = GameObject.Find("game_hud").GetComponent<HudManager>();
		
		_alive = true;
		_drunk = false;
		_gravityOff = false;
		_heavy = false;

		airTunnelEnabled = false;
		airApplied = false;

		armorEnabled = false;
		// The armor is created once here and then only shown or hidden. Its collider is removed so
		// it never takes hits itself. It is parented to the ninja and offset 40 units up and 1
		// unit lower in z.
		armor = Instantiate(armorPrefab, transform.position, transform.rotation) as GameObject;

		float armorScale = PortingHelper.GetArmorScale();
		if (armorScale != 1.0f) {
			armor.transform.localScale = new Vector3(armorScale, armorScale, armorScale);
		}

		Destroy(armor.GetComponentInChildren<Collider>());
		armor.transform.parent = transform;
		armor.transform.position = new Vector3(armor.transform.position.x, armor.transform.position.y + 40f, armor.transform.position.z - 1);
		armor.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// 0 shows the normal sprite, 1 the drunk sprite and 2 the killed sprite. Any other id changes
	/// nothing.
	/// </summary>
	private void SetForegroundSprite(int spriteId) {
		if (spriteId == 0) {
			sprite.gameObject.renderer.enabled = true;
			spriteDrunk.gameObject.renderer.enabled = false;
			spriteKilled.gameObject.renderer.enabled = false;
			
			currentSprite = sprite;
		} else if (spriteId == 1) {
			sprite.gameObject.renderer.enabled = false;
			spriteDrunk.gameObject.renderer.enabled = true;
			spriteKilled.gameObject.renderer.enabled = false;
			
			currentSprite = spriteDrunk;
		} else if (spriteId == 2) {
			sprite.gameObject.renderer.enabled = false;
			spriteDrunk.gameObject.renderer.enabled = false;
			spriteKilled.gameObject.renderer.enabled = true;
			
			currentSprite = spriteKilled;
		}
	}
	
	void Update() {
		// Bounds are in virtual screen units (GScreen), not device pixels.
		if (transform.position.y < 0 ||
		    transform.position.y > GScreen.height ||
		    transform.position.x < 0 ||
		    transform.position.x > GScreen.width) {
			_alive = false;
			manager.NinjaDestroyed();
			Destroy(gameObject);
		}

		if (airTunnelEnabled == true) {
			float y = transform.position.y;
			// airApplied makes the sideways push get set once per entry into the band between
			// lowerTunnelY and upperTunnelY, and cleared once on exit. Example: airLeft with
			// GravityLevel 2 gives x in 1000..1499 + 400 = 1400..1899, which pushes toward +x.
			if (y > lowerTunnelY && y < upperTunnelY) {
				if (!airApplied) {
					airApplied = true;

					Physics.gravity = new Vector3(airLeft ? 
						Random.Range(1000, 1500) + hudManager.GravityLevel * 200 : 
						Random.Range(-1500, -1000) - hudManager.GravityLevel * 200, 
					                              Physics.gravity.y, Physics.gravity.z);
					Debug.Log("GRAVITY X -> " + Physics.gravity.x);
				}
			} else {
				if (airApplied) {
					airApplied = false;
					Physics.gravity = new Vector3(0f, Physics.gravity.y, Physics.gravity.z);
				}
			}
		} else if (Physics.gravity.x != 0) {
			Physics.gravity = new Vector3(0f, Physics.gravity.y, 0f);
		}
	}

	public void Tapped(Vector3 touchPosition)
	{
		// touch position is not in hd game coordinates
		float x = touchPosition.x * GScreen.width / Screen.width;
		float y = touchPosition.y * GScreen.height / Screen.height;
		touchPosition = new Vector3(x,y);

		Vector3 ninjaPosition = transform.position;
		bool tapOnLeft = touchPosition.x <= ninjaPosition.x;
		float dX = Mathf.Abs(touchPosition.x - ninjaPosition.x) ;
		// When the ninja is drunk, a tap almost on centre is given a random offset, so it still
		// tilts.
		if(_drunk && dX < 10.0f){
			dX = Random.Range(spriteSize.x/4.0f, spriteSize.x/2.0f);
		}
		// The tilt grows with the distance from the ninja's centre, relative to half the sprite
		// width. Example: a 100‑wide sprite tapped 25 to the right gives half of MAX_ANGLE. A
		// positive angle rotates up toward -x, so the push goes away from the tapped side. Being
		// drunk reverses this.
		float angle = (_drunk ? GameContstants.MAX_DRUNK_ANGLE : GameContstants.MAX_ANGLE) * dX/(spriteSize.x/2.0f);
		angle = (tapOnLeft ?  angle * -1 : angle);//tapped on left
		if(_drunk){angle = angle * -1; }      

		Quaternion forceRotation = Quaternion.AngleAxis(angle, Vector3.forward);
		Vector3 forceDirection = forceRotation * Vector3.up;

		// With gravity off the push is halved.
		Vector3 appliedForce = (forceDirection * ( _gravityOff ? GameContstants.FORCE_VALUE/2.0f: GameContstants.FORCE_VALUE));
		QueueForce(appliedForce);

		// puff animation
		var randomAngle = Random.Range(-180, 180);
		var rotation = Quaternion.AngleAxis(randomAngle, Vector3.forward);
		Vector3 position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 5);
		Instantiate(puffAnimationPrefab, position, rotation);

		// spawn some puff stars
		EmitPuffStars(false);
	}

	private void EmitPuffStars(bool impaled)
	{
		Vector3 center = transform.position;
		var starList = new LinkedList<GameObject>();

		// instantiate puff stars
		for (int i = 0; i < (Alive ? GameContstants.NINJA_PUFF_STAR_COUNT : GameContstants.NINJA_PUFF_STAR_KILLED_COUNT) ; i++)
		{
			var puffStar = Instantiate(puffStarPrefab, center, Quaternion.identity) as GameObject;
			puffStar.renderer.enabled = false;
			if (impaled) {
				puffStar.GetComponent<tk2dSprite>().color = Color.red;
			}
			starList.AddLast(puffStar);
		}

		// show and animate them
		foreach (var puffStar in starList)
		{
			float toX = transform.position.x + Random.Range(-200, 200);
			float toY = transform.position.y + Random.Range(-200, 200);
			puffStar.renderer.enabled = true;
			// Each star is destroyed after 0.25 s, so only the start of its 0.7 s move is seen.
			Destroy(puffStar, 0.25f);
			iTween.MoveTo(puffStar, iTween.Hash("x", toX, "y", toY, "time", 0.7f, "easetype", iTween.EaseType.easeOutQuint));
		}

		starList.Clear();
	}
		
	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.tag == GameContstants.SPIKES_TAG_NAME || 
		    collision.gameObject.tag == GameContstants.SHURIKEN_TAG_NAME) {
			if (armorEnabled) {
				// Armor pieces come off in a fixed order as armorCount counts down from 4: left
				// armlet, right armlet, mask, helmet.
				if (armorCount == 4) {
					armor.transform.FindChild("armlet_left").gameObject.active = false;
				} else if (armorCount == 3) {
					armor.transform.FindChild("armlet_right").gameObject.active = false;
				} else if (armorCount == 2) {
					armor.transform.FindChild("mask").gameObject.active = false;
				} else if (armorCount == 1) {
					armor.transform.FindChild("helmet").gameObject.active = false;
				}

				armorCount--;
				// The puff and sound play only for hits that leave armor. The hit that removes the
				// last piece hides the armor and clears the global spawn flag, so armor can spawn
				// again.
				if (armorCount > 0) {
					EmitPuffStars(true);
					MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.ARMOR), 1f);
				}
				if (armorCount == 0) {
					armor.SetActiveRecursively(false);
					armorEnabled = false;
					ItemSpawnManager.ARMOR_SPAWNED = false;
				}
			} else {
				// Gravity is restored before death, so zero gravity is not left behind for the
				// next ninja.
				if (GravityOff == true) {
					SetGravityOn();
				}
				
				MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.LIFE), 1f);
				// Removing the collider stops further hits from running this path again. Setting z
				// to 0 moves the body out of its usual depth.
				Destroy(GetComponent<Collider>());
				Vector3 pos = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 0);
				gameObject.transform.position = pos;
				manager.NinjaImpaled();
				_alive = false;
				SetForegroundSprite(2);
				EmitPuffStars(true);
				MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.DEATH), 1f);
				// Stops the sober timer by name, so a coroutine of that name must be started by
				// string to be stopped here.
				StopCoroutine("GetSober");
			}
		}
	}
	
	/// <summary>
	/// Raises the shared static push strength that both taps and paddle bounces read, and returns
	/// the new value.
	/// </summary>
	public float UpdateForce() {
		GameContstants.FORCE_VALUE += GameContstants.FORCE_INCREMENT_VALUE;
		return GameContstants.FORCE_VALUE;
	}
	
	public void NinjaDrunk() {
		_drunk = true;
		SetForegroundSprite(1);
	}
	
	public void NinjaSober() {
		_drunk = false;
		SetForegroundSprite(0);
	}
	
	/// <summary>
	/// Saves the current gravity for SetGravityOn. Calling SetGravityOn before this restores
	/// currentGravity's default zero vector.
	/// </summary>
	public void SetGravityOff() {
		currentGravity = Physics.gravity;
		Physics.gravity = Vector3.zero;
		_gravityOff = true;
	}
	
	public void SetGravityOn() {
		Physics.gravity = currentGravity;
		_gravityOff = false;
	}
	
	public void SetHeavyWeight() {
		// The weight is doubled and then divided by the same gravity, so the mass simply doubles.
		// Example: -9.81 × 1 × 2 / -9.81 gives 2.
		float p = rigidbody.mass * Physics.gravity.y;
		float pNew = p * 2.0f;
		float mNew = pNew/Physics.gravity.y;	
		rigidbody.mass = mNew;
		Heavy = true;
	}
	
	public void SetNormalWeight() {
		rigidbody.mass = GameContstants.NINJA_MASS;
		Heavy = false;
	}
	
	public void SetMagnet() {
		DoMagnet();
	}
	
	/// <summary>
	/// Every coin the spawn manager lists is pulled once toward the current position. Items without
	/// a CoinController are skipped.
	/// </summary>
	private void DoMagnet() {
		LinkedList<GameObject> coins = spawnManager.getAttractiveItems();
		foreach (GameObject coinGo in coins) {
			CoinController currentCoin = coinGo.GetComponent<CoinController>();
			if (currentCoin != null) {
				currentCoin.Attract(transform.position);
			}
		} 
	}

	public void EatBurger() {
		// Grows the ninja to 1.5× its port scale over 1 s. iTween then calls EatBurgerTime by name
		// when the growth finishes.
		iTween.ScaleTo(gameObject, iTween.Hash("x", ninjaScale * 1.5f,"y", ninjaScale * 1.5f, "z", ninjaScale * 1.5f, "time", 1, "easetype", iTween.EaseType.easeOutQuint, "onComplete", "EatBurgerTime"));
	}

	void EatBurgerTime() {
		StartCoroutine(GetNormal(GameContstants.NINJA_GET_NORMAL_TIME));
	}
	
	/// <summary>
	/// Waits the set time and then shrinks the ninja back to its port scale.
	/// </summary>
	IEnumerator GetNormal(float getNormalTime) {
		yield return new WaitForSeconds(getNormalTime);
		iTween.ScaleTo(gameObject, iTween.Hash("x", ninjaScale,"y", ninjaScale, "z", ninjaScale, "time", 1, "easetype", iTween.EaseType.easeInQuint));
	}

	public void EnableAirTunnel(bool left, float upperY, float lowerY) {
		airLeft = left;
		upperTunnelY = upperY;
		lowerTunnelY = lowerY;
		airTunnelEnabled = true;
	}

	public void DisableAirTunnel() {
		airTunnelEnabled = false;
		airApplied = false;
	}

	public void EnableArmor() {
		// A second pickup while armor is worn does not refill the pieces.
		if (armorEnabled) {
			return;
		}

		armorCount = 4;
		armor.SetActiveRecursively(true);
		armorEnabled = true;
	}

	public void QueueForce(Vector3 force) {
		forces.AddLast(force);
	}

	void FixedUpdate() {
		// Only the first force queued since the last physics step is applied, and the rest are
		// thrown away. Example: two taps in one step give a single push from the first tap.
		if (forces.Count > 0) {
			// apply only the first queued force per frame
			foreach (Vector3 force in forces) {
				gameObject.rigidbody.AddForce(force, ForceMode.Force);
				break;
			}
			forces.Clear();
		}
	}
}
