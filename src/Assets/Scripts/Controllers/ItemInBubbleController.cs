using UnityEngine;

public abstract class ItemInBubbleController : AbstractBonusController {
	
	public GameObject bubblePrefab; // prefab for bubbles.
	protected GameObject bubble; // reference to instance of bubble prefab.
	protected NinjaManager ninjaManager; // reference to ninja's script NinjaManager.
	
	protected tk2dAnimatedSprite bubbleAnim; // animator for sprite.
	protected tk2dBaseSprite itemSprite;
	
	/// <summary>
	/// Only takes effect if set before Awake runs; otherwise normalScale comes from PortingHelper.
	/// </summary>
	protected bool overrideScale = false;
	
	protected void Awake() {
		base.Awake();
		
		if (!overrideScale) {
			normalScale = PortingHelper.GetItemInBubbleScale();
			if (normalScale != 1) {
				transform.localScale = new Vector3(normalScale, normalScale, normalScale);
			}
		}
		
		// The bubble sits one unit further along z than the item.
		Vector3 bubblePosition = new Vector3(transform.position.x,transform.position.y,transform.position.z + 1);
		
		bubble= Instantiate(bubblePrefab, bubblePosition, Quaternion.identity) as GameObject;
		bubbleAnim = bubble.GetComponent<tk2dAnimatedSprite>(); 
		
		// Parenting makes the bubble follow the item's tweened moves and scale.
		bubble.transform.parent = this.gameObject.transform;
		
		// Sprite object.
		itemSprite =  GetComponent<tk2dBaseSprite>();
		
		// Reference to ninja
		GameObject ninja = GameObject.FindWithTag(GameContstants.NINJA_TAG_NAME);
		// ninjaManager stays null if no tagged ninja exists at Awake.
		if (ninja != null) {
			ninjaManager = ninja.GetComponent<NinjaManager>();
		}
	}
	
	// To check collision.
	protected void OnTriggerEnter(Collider other) {
		
		// Replaces the base pickup. It hides the sprite and removes the bubble before destroying
		// the item.
		if (other.gameObject.tag == GameContstants.NINJA_TAG_NAME && !collided) {
			collided = true;
			
			DestroyCollider();
			
			// Make Sprite invisible.
			itemSprite.renderer.enabled = false;
			
			// Call realtime item action.
			DoItemAction();
			
			// Destroy bubble.
			bubble.transform.parent = null;
			// Detached first, so the bubble is destroyed on its own rather than as the item's
			// child.
			Destroy(bubble);
			
			DestroyItem();
		}
	}
}
