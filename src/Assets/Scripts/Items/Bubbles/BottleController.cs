/*
 * Beer pickup that makes the ninja drunk, cancelling an active gravity-off item, and then sobers
 * the ninja after a timed blink on the HUD.
 */
using UnityEngine;
using System.Collections;

public class BottleController : ItemInBubbleWithActionController {

	void Awake ()
	{
		base.Awake ();

		itemType = ItemType.BEER;
	}

	public override bool DoItemAction ()
	{
		// Returns false while already drunk, so a second beer has no effect.
		if (!ninjaManager.Drunk) {

			var grav_off = hudManager.UnregisterItemOnHud(ItemType.GRAVITY_OFF);
			if (grav_off != null) {
				ninjaManager.SetGravityOn ();
				Destroy(grav_off.gameObject);
			}

			ninjaManager.NinjaDrunk ();

			MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.BEER), 1.0f);
			return true;
		}
		

		return false;
	}
	
	protected override void DoItemActionOnHud ()
	{
		StartCoroutine (DrunkTime ());
	}

	IEnumerator DrunkTime ()
	{
		yield return new WaitForSeconds(GameContstants.DRUNK_TIME_NO_BLINK_TIME);
		
		// Six toggles 0.3 seconds apart blink for 1.8 seconds and leave the renderer as it was
		// before the blink.
		for (int i=0; i<6; i++) {
			itemSprite.renderer.enabled = !itemSprite.renderer.enabled;
			
			yield return new WaitForSeconds(0.3f);
		}
		
		hudManager.UnregisterItemOnHud (ItemType.BEER);
		
		ninjaManager.NinjaSober ();
		
		
		DestroyItem ();
	}
}
