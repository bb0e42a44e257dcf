/*
 * Drives a gold bar that crosses the screen and takes three ninja hits to break. Awake finds the
 * three stages of bar and gold sprites by name, shows only the third stage, sizes the collider to
 * it and picks a random height and direction. Each hit lowers goldCount, swaps to the next stage
 * and plays a sound, and every hit also runs a short grow, shrink and restore scale tween. After
 * the third hit the shrink tween ends in DestroyBar, which credits the points to the HUD and
 * unregisters the bar.
 */
using UnityEngine;

public class GoldBarController : MovingObjectController {

	tk2dSprite goldBar1;
	tk2dSprite goldBar2;
	tk2dSprite goldBar3;

	tk2dSprite gold1;
	tk2dSprite gold2;
	tk2dSprite gold3;

	public GameObject comboTextPrefab;
	public GameObject flyingPointsPrefab;
    
	HudManager hudManager;

	int goldBarPoints;
	int goldCount = 3;

	protected IngameMusicStore ingameMusic;

	void Awake ()
	{
		goldBarPoints = 300;

		hudManager = GameObject.Find ("game_hud").GetComponent<HudManager> ();

		ingameMusic = GameObject.Find ("game_manager").GetComponent<IngameMusicStore> ();

		tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite> ();
		foreach (tk2dSprite sprite in sprites) {
			if (sprite.gameObject.name == "gold_1") {
				gold1 = sprite;
			} else if (sprite.gameObject.name == "gold_2") {
				gold2 = sprite;
			} else if (sprite.gameObject.name == "gold_3") {
				gold3 = sprite;
			} else if (sprite.gameObject.name == "gold_bar_1") {
				goldBar1 = sprite;
			} else if (sprite.gameObject.name == "gold_bar_2") {
				goldBar2 = sprite;
			} else if (sprite.gameObject.name == "gold_bar_3") {
				goldBar3 = sprite;
			}
		}

		// Only the stage 3 sprites start visible; stages 2 and 1 are shown as hits come in.
		gold1.gameObject.active = false;
		goldBar1.gameObject.active = false;

		gold2.gameObject.active = false;
		goldBar2.gameObject.active = false;

		Vector3 size = goldBar3.GetBounds ().size;
		_objectWidth = size.x;
		BoxCollider collider = GetComponent<BoxCollider> ();
		collider.extents = new Vector3 (size.x / 2, size.y / 2, size.z / 2);

		ObjectSpeed = GameContstants.DEFAULT_MOVING_OBJECT_SPEED;
		// With a screen height of 600 the bar appears between y 200 and 500.
		ObjectY = Random.Range (GScreen.height / 3, GScreen.height - GScreen.height / 6);
		// Random.Range on ints excludes 10, so 6 to 9 of the values 0 to 9 give a 40 percent
		// chance of Left.
		Left = Random.Range (0, 10) > 5;
	}

	// Use this for initialization
	new void Start () {
		base.Start();
	}
	
	// Update is called once per frame
	new void Update () {
		base.Update();
	}

	void OnCollisionEnter (Collision collision) {
		if (collision.gameObject.tag == GameContstants.NINJA_TAG_NAME) {

			goldCount--;

			Debug.Log("Bar Collision -> " + goldCount);

			if (goldCount == 2) {

				gold3.gameObject.active = false;
				goldBar3.gameObject.active = false;				
				MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.GOLDBAR_1), 1.0f);

				gold2.gameObject.active = true;
				goldBar2.gameObject.active = true;

			} else if (goldCount == 1) {

				gold2.gameObject.active = false;
				goldBar2.gameObject.active = false;

				gold1.gameObject.active = true;
				goldBar1.gameObject.active = true;			
				MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.GOLDBAR_2), 1.0f);

			} else if (goldCount == 0) {

				// Removing the collider stops further hits from driving goldCount below zero.
				Destroy (GetComponent<Collider> ());

				MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.GOLDBAR_3), 1.0f);

				var comboTextObject = Instantiate (comboTextPrefab, new Vector3 (GScreen.width / 2, GScreen.height / 2, 0), Quaternion.identity) as GameObject; 
				comboTextObject.GetComponent<ComboTextController> ().Points = goldBarPoints;
				comboTextObject.GetComponent<ComboTextController> ().ComboText = "^5WELL DONE !";
			}
			
			Swell ();
		}
	}

	void Swell ()
	{				
		iTween.ScaleTo (gameObject, iTween.Hash ("x", 1.1, "y", 1.1, "z", 1.1, "time", 0.1, "easetype", iTween.EaseType.easeInOutQuint, "onComplete", "Decrease"));
	}

	void Decrease ()
	{
		// Only after the last hit does the shrink end in DestroyBar instead of returning to normal
		// size.
		if (goldCount > 0) {
			iTween.ScaleTo (gameObject, iTween.Hash ("x", 0.8, "y", 0.8, "z", 0.8, "time", 0.1, "easetype", iTween.EaseType.easeInOutQuint, "onComplete", "Unswell"));
		} else {
			iTween.ScaleTo (gameObject, iTween.Hash ("x", 0.8, "y", 0.8, "z", 0.8, "time", 0.1, "easetype", iTween.EaseType.easeInOutQuint, "onComplete", "DestroyBar"));
		}
	}

	void Unswell ()
	{
		iTween.ScaleTo (gameObject, iTween.Hash ("x", 1.0, "y", 1.0, "z", 1.0, "time", 0.1, "easetype", iTween.EaseType.easeInOutQuint));
	}

	void DestroyBar ()
	{
		hudManager.PointsToAppend += goldBarPoints;

		itemSpawnManager.RemoveItem (gameObject);

		// Resets the shared static flag on ItemSpawnManager as the bar leaves.
		ItemSpawnManager.GOLD_BAR_SPAWNED = false;
		
		Destroy (gameObject);
	}

}
