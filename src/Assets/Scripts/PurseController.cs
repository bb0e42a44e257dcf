/*
 * A bubble item with the purse lifetime; collecting it always sets off a coin bloom through the
 * spawn manager and plays the purse sound.
 */
using UnityEngine;

public class PurseController : ItemInBubbleController {

    void Awake()
    {
        base.Awake();
        TimeToLive = SpawnParams.PURSE_LIVE_TIME;
    }
	
	public override bool DoItemAction() {
		Debug.Log("[PURSE] DoItemAction");
		itemSpawnManager.ActivateCoinBloom();
		MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.PURSE), 1);
		return true;
	}
}
