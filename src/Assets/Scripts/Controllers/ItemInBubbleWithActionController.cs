/*
 * A bubble item whose effect can continue on the HUD. On ninja contact it drops its bubble, halts
 * its tweens and asks DoItemAction whether to stay. If so, it registers with the HudManager, flies
 * to a slot chosen by itemType and starts DoItemActionOnHud; otherwise it is destroyed.
 */
using UnityEngine;

public abstract class ItemInBubbleWithActionController : ItemInBubbleController {

	public enum ItemType {
		LANTERN,
		BEER,
		GRAVITY_OFF,
		HEAVY
	}
	
	protected HudManager hudManager;
	
	float itemHeight;
	float itemWidth;
	
	protected bool doAction;
	
	public ItemType itemType;
	
	
	protected void Awake() {
		base.Awake();
		
		hudManager = GameObject.Find("game_hud").GetComponent<HudManager>();
		
		itemWidth = itemSprite.GetBounds().size.x * normalScale;
		itemHeight = itemSprite.GetBounds().size.y * normalScale;
		
		doAction = true;
	}
	
	// To check collision.
	protected void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == GameContstants.NINJA_TAG_NAME && !collided) {
			collided = true;
			
			DestroyCollider();
			
			// Destroy bubble.
			bubble.transform.parent = null;
			Destroy(bubble);
			
			// Ignore all current animations.
			iTween.Stop(gameObject);
			
			// Reset original scale.
			transform.localScale = new Vector3(normalScale, normalScale, normalScale);
			
			// Because collided is now set, the time-to-live check in Update can no longer make the
			// item vanish while it sits on the HUD.
			doAction = DoItemAction();
			
			if (doAction) {
				hudManager.RegisterItemOnHud(this);
				
				// Move item to hud.
				MoveToHud();
				
				// Call vanish item on hud.
				DoItemActionOnHud();
			}
			else {
				DestroyItem();
			}
		}
	}
	
	// Move item
	protected void MoveToHud() {
		Vector3 hudNewPosition = PortingHelper.GetHudPosition(itemType);
		
		iTween.Stop(gameObject);
		
		ResetScale();
		
		// iTween calls ItemOnHudLanded by name on this object when the 1.5 s move ends, while the
		// caller starts DoItemActionOnHud right away rather than on landing.
		iTween.MoveTo(gameObject, iTween.Hash("x",hudNewPosition.x,
											  "y", hudNewPosition.y,
											  "z", hudNewPosition.z,
											  "time", 1.5,
											  "onComplete", "ItemOnHudLanded"));
	}
	
	protected abstract void DoItemActionOnHud();
}
