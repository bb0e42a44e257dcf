/*
 * Makes the ninja heavy when the item is collected, then after a fixed time blinks the hud icon,
 * restores normal weight and removes the item.
 */
using UnityEngine;
using System.Collections;

public class HeavyController : ItemInBubbleWithActionController {
	
	void Awake() {
		base.Awake();
		itemType = ItemInBubbleWithActionController.ItemType.HEAVY;
	}
	
	public override bool DoItemAction() {
		if (!ninjaManager.Heavy) {
			ninjaManager.SetHeavyWeight();
			return true;
		} else {
			Debug.Log("Heavy already !!");
			return false;
		}
	}
	
	protected override void DoItemActionOnHud() {
		StartCoroutine(HeavyWeightTime());
	}
	
	IEnumerator HeavyWeightTime() {
        yield return new WaitForSeconds(GameContstants.HEAVY_WEIGHT_TIME);
		
		// Six toggles at 0.3 s each blink the icon three times over 1.8 s and leave it visible
		// again.
		for (int i = 0; i < 6; i++)
		{
			itemSprite.renderer.enabled = !itemSprite.renderer.enabled;
			yield return new WaitForSeconds (0.3f);
		}
		
		hudManager.UnregisterItemOnHud(ItemInBubbleWithActionController.ItemType.HEAVY);
		ninjaManager.SetNormalWeight();
		DestroyItem();
    }

}
