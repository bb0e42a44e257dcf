/*
 * Shows armor inside a bubble and, when collected, turns on the ninja's armor and plays its sound.
 */
using UnityEngine;

public class ArmorController : ItemInBubbleController {

	void Awake ()
	{
		// Set before base.Awake runs so the base setup sees it.
		overrideScale = true;
		base.Awake ();
		
		float armorInBubbleScale = PortingHelper.GetArmorInBubbleScale ();
		if (armorInBubbleScale != 1) {
			itemSprite.scale = new Vector3 (armorInBubbleScale, armorInBubbleScale, armorInBubbleScale);
		}
	}

	public override bool DoItemAction ()
	{
		Debug.Log ("[ARMOR] DoItemAction");

		ninjaManager.EnableArmor ();
		MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.ARMOR), 1.0f);

		return true;
	}
}
