/*
 * Base for spawned items: Start looks up the spawn manager and the music store on the game_manager
 * object, and both DestroyItem overloads unregister an item from the spawn manager before
 * destroying it.
 */
using UnityEngine;

public abstract class AbstractItemController : MonoBehaviour {
	
	protected ItemSpawnManager itemSpawnManager;
	protected IngameMusicStore ingameMusic;
	
	public abstract void AnimateAppear();
	public abstract void AnimateVanish();
	
	protected float normalScale = 1;
	
	protected void Start() {
		GameObject go = GameObject.Find("game_manager");
		
		// Reference to spawner manager script.
		itemSpawnManager = go.GetComponent<ItemSpawnManager>();
		
		// Reference to ingame music stot script.
		ingameMusic = go.GetComponent<IngameMusicStore>();
	}
	
	protected void DestroyItem() {
		itemSpawnManager.RemoveItem(gameObject);
		Destroy(gameObject);
	}
	
	protected void DestroyItem(GameObject go) {
		if (go == null) return;
		
		itemSpawnManager.RemoveItem(go);
		Destroy(go);
	}
	
	// Remove collider
	protected void DestroyCollider() {
		if (gameObject.collider != null) {
			Destroy(gameObject.collider);
		}
	}
	
	/// <summary>
	/// Writes the transform only when normalScale is not 1; at 1 the current scale is left as it
	/// is, even if a tween has changed it.
	/// </summary>
	protected void ResetScale() {
		if (normalScale != 1) {
			transform.localScale = new Vector3(normalScale, normalScale, normalScale);
		}
	}
}
