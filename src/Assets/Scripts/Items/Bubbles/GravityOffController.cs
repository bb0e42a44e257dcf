/*
 * Gravity-off pickup that cancels an active beer, switches the ninja's gravity off, and restores
 * it after GRAVITY_OFF_TIME plus a short blink on the HUD.
 */
using UnityEngine;
using System.Collections;

public class GravityOffController : ItemInBubbleWithActionController {

	void Awake ()
	{
		base.Awake ();

		itemType = ItemType.GRAVITY_OFF;
	}
	
	public override bool DoItemAction ()
	{
		// Returns false if gravity is already off, leaving the running timer untouched.
		if (!ninjaManager.GravityOff) {
			var beerOnHud = hudManager.UnregisterItemOnHud(ItemType.BEER);
			if (beerOnHud != null) {
				ninjaManager.NinjaSober ();
				DestroyItem (beerOnHud.gameObject);
			}
			
			ninjaManager.SetGravityOff ();

			MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.GRAVITY_OFF), 1.0f);
			
			return true;
		}

		Debug.Log("Gravity already OFF !!");
		return false;
	}

	protected override void DoItemActionOnHud ()
	{
		StartCoroutine (GravityOffTime ());
	}
	
	IEnumerator GravityOffTime ()
	{
		yield return new WaitForSeconds(GameContstants.GRAVITY_OFF_TIME);
		
		// The blink adds six toggles 0.3 seconds apart, 1.8 seconds in all, before gravity comes
		// back.
		for (int i=0; i<6; i++) {
			itemSprite.renderer.enabled = !itemSprite.renderer.enabled;
			
			yield return new WaitForSeconds(0.3f);
		}
		
		hudManager.UnregisterItemOnHud (ItemType.GRAVITY_OFF);

		ninjaManager.SetGravityOn ();

		DestroyItem ();
	}
}
