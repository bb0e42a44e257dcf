/*
 * Heart pickup that adds a life; it handles its own ninja trigger, then flies to the HUD object
 * named life and destroys itself there.
 */
using UnityEngine;

public class HeartController : ItemInBubbleController {

	HudManager hudManager;

	protected void Awake ()
	{
		base.Awake ();
		hudManager = GameObject.Find ("game_hud").GetComponent<HudManager> ();
	}

	public override bool DoItemAction ()
	{
		hudManager.AddLife ();

		MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.LIFE), 1.0f);
		return true;
	}

	//because no attraction
	public void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == GameContstants.NINJA_TAG_NAME && !collided) {
			// collided blocks repeat triggers before the collider is gone.
			collided = true;
			DestroyCollider ();

			DoItemAction ();
			
			iTween.Stop (gameObject);
			// The bubble is detached and destroyed so only the heart flies to the life icon.
			bubble.transform.parent = null;
			Destroy (bubble);

			
			var lifePos = GameObject.Find("life").transform.position;
			iTween.MoveTo (gameObject, iTween.Hash ("x", lifePos.x, "y", lifePos.y, "z", 0, "time", 1, "easetype", iTween.EaseType.easeInOutQuint, "onComplete", "DestroyItem"));
		}
	}
}
