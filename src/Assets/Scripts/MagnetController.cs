/*
 * A bubble item with the magnet lifetime; collecting it always turns on the ninja's magnet and
 * plays the magnet sound.
 */
using UnityEngine;

public class MagnetController : ItemInBubbleController {

	void Awake() {
		base.Awake();
		TimeToLive = SpawnParams.MAGNET_LIVE_TIME;
	}
	
	public override bool DoItemAction() {
		Debug.Log("[MAGNET] DoItemAction");
		ninjaManager.SetMagnet();
		MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.MAGNET), 1);
		return true;
	}
}
