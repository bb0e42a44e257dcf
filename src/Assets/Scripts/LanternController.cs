/*
 * A collectible lantern that shows its number briefly. On ninja contact it spawns flying points,
 * adds 15 points to the hud total, plays the lantern sound, and shrinks before destroying itself.
 */
using UnityEngine;
using System.Collections;

public class LanternController : AbstractBonusController {
	
	public GameObject flyingPointsPrefab;
	
    HudManager hudManager;
	tk2dSprite sprite;
	
	private int _lanternValue;
	public int LanternValue {
		get { return _lanternValue; }
		set { _lanternValue = value; }
	}
	tk2dTextMesh lanternNumText;
	private int lanternPoints;
    void Awake()
    {
        base.Awake();
        hudManager = GameObject.Find("game_hud").GetComponent<HudManager>();
		normalScale = PortingHelper.GetLanternScale();
		if(normalScale != 1f) {
			transform.localScale = new Vector3(normalScale, normalScale, normalScale);
		}
		lanternPoints = 15;
    }
	
	void Start () {
		sprite = GetComponent<tk2dSprite>();

		lanternNumText = GetComponentInChildren<tk2dTextMesh>();
		lanternNumText.text = string.Empty + LanternValue;
		lanternNumText.Commit();
		
		base.Start();
		
		StartCoroutine(TextDisappear());
	}

	/// <summary>
	/// The number label is removed 0.7 s after Start, so only the lantern sprite stays.
	/// </summary>
	IEnumerator TextDisappear () {
        yield return new WaitForSeconds(0.7f);
		Destroy(lanternNumText.gameObject);
	}
	
	public override bool DoItemAction() {
		GameObject flyingPoints = Instantiate(flyingPointsPrefab, transform.position, Quaternion.identity) as GameObject;
		// The points object is kept inactive while its value is set, then activated so it shows
		// that value.
		flyingPoints.active = false;
		flyingPoints.GetComponent<FlyingPointsController>().Points = lanternPoints;
		flyingPoints.active = true;
		hudManager.PointsToAppend += lanternPoints;		
		return true;
	}
	
	private void OnCollisionEnter(Collision collision) {
        // The collided flag and the removal of the collider keep a second touch from scoring
        // twice.
        if (collision.gameObject.tag == GameContstants.NINJA_TAG_NAME && !collided) {
			collided = true;
			DestroyCollider ();
			
			DoItemAction();
			MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.LANTERN), 1);
			
			// Shrinks to 80% of normalScale over 0.1 s; DestroyItem runs when the tween ends.
			iTween.ScaleTo(sprite.gameObject, iTween.Hash(
				"x", normalScale*0.8, "y", normalScale*0.8, "z", normalScale*0.8,
				"time", 0.1,
				"onComplete", "DestroyItem"));
		}
	}
}
