/*
 * Plays the lantern sound whenever the ninja collides with this brick; the sound store is looked
 * up once in Awake.
 */
using UnityEngine;

public class SingleBrickController : MonoBehaviour {
	
	private IngameMusicStore ingameMusic;

    void Awake() {
		ingameMusic = GameObject.Find("game_manager").GetComponent<IngameMusicStore>();
    }
	
	
	private void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.tag == GameContstants.NINJA_TAG_NAME) {
			MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.LANTERN), 1);
		}
	}
}
