/*
 * Collecting the fan asks the spawn manager to start an air tunnel and plays the fan sound.
 */
using UnityEngine;

public class FanController : ItemInBubbleController {

	public override bool DoItemAction ()
	{
		itemSpawnManager.ActivateAirTunnel ();
		MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.FAN), 1.0f);

		return true;
	}
}
