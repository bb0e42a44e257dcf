/*
 * Burger in a bubble: scales its sprite for the platform and, when collected, feeds the ninja and
 * plays the burger sound.
 */
using UnityEngine;

public class BurgerController : ItemInBubbleController {
	
	void Awake ()
	{
		overrideScale = true;
		base.Awake ();

		float burgerScale = PortingHelper.GetBurgerScale ();
		if (burgerScale != 1) {
			itemSprite.scale = new Vector3 (burgerScale, burgerScale, burgerScale);
		}
	}

	public override bool DoItemAction ()
	{
		Debug.Log ("[BURGER] DoItemAction");

		ninjaManager.EatBurger ();

		MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.HAMBURGER), 1.0f);

		return true;
	}
}
