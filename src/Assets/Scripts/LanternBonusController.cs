/*
 * Handles the lantern bonus. On first contact with the ninja it pops its bubble, moves to the hud
 * and switches on lantern spawning, and it keeps a counter shown in its text. When it lands in the
 * hud it may run a one-time tutorial that pauses the game until the tutorial has slid in and out.
 */
using UnityEngine;

public class LanternBonusController : ItemInBubbleWithActionController {
	
	public GameObject lanternTutorialPrefab;
	private GameObject lanternTutorial;
	
	private int _lanternNum;
	public int LanternNum {
		get { return _lanternNum; }
		set { _lanternNum = value; }
	}
	private tk2dTextMesh lanternNumText;
	
	void Awake() {
		itemType = ItemInBubbleWithActionController.ItemType.LANTERN;		
		base.Awake();
	}
	
	public override bool DoItemAction() {
		// Succeeds only while no lantern is registered on the hud, so a second bonus is destroyed
		// in OnCollisionEnter instead of stacking.
		if(!hudManager.isRegistered(ItemInBubbleWithActionController.ItemType.LANTERN)) {
			MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.LANTERN), 1);
			return true;
		} else return false;
	}
	
	void Start() {
		lanternNumText = GetComponentInChildren<tk2dTextMesh>();
		lanternNumText.text = string.Empty + LanternNum;
		lanternNumText.Commit();
		
		base.Start();
	}
	
    protected override void DoItemActionOnHud() {
		itemSpawnManager.LanternEnabled = true;
	}
	
	/// <summary>
	/// Returns the count from before this call: at 3 the text shows 2 and 3 is returned. On
	/// reaching 0 the bonus clears the spawn flag, leaves the hud and is destroyed.
	/// </summary>
	public int DecrementLanternNum () {	
		LanternNum--; 
		lanternNumText.text = string.Empty + LanternNum;
		lanternNumText.Commit();
		
		if(LanternNum == 0) {
			ItemSpawnManager.LANTERN_SPAWNED = false;			
			hudManager.UnregisterItemOnHud(ItemInBubbleWithActionController.ItemType.LANTERN);
			DestroyItem();
		}
		return LanternNum + 1;
	}
	protected void OnCollisionEnter(Collision collision) {
        // The collided flag makes this run once even if the ninja touches again before the
        // collider is gone.
        if (collision.gameObject.tag == GameContstants.NINJA_TAG_NAME && !collided) {
			collided = true;
			DestroyCollider ();
			bubble.transform.parent = null;
			Destroy (bubble);
			doAction = DoItemAction ();
			if (doAction) {									
				hudManager.RegisterItemOnHud (this);
				MoveToHud ();				
                DoItemActionOnHud();
			} else 
				DestroyItem();
		}
	}

    public void ItemOnHudLanded()
    {
        if (GameManager.isVillage() && PersistentManager.ShowLanternTutorial())
        {
            //Init texts offscreen 
            Vector3 fromPos = new Vector3(GScreen.width + GScreen.width / 2, GScreen.height / 2, 0);
            lanternTutorial = Instantiate(lanternTutorialPrefab, fromPos, Quaternion.identity) as GameObject;
            
            Vector3 toPos = new Vector3(GScreen.width / 2, GScreen.height / 2, 0);
            // The tween ignores time scale because the game is paused just below; otherwise it
            // would never move.
            iTween.MoveTo(lanternTutorial, iTween.Hash(
                "x", toPos.x, "y", toPos.y, "z", toPos.z,
                "time", 2f, 
                "ignoretimescale", true,
                "oncompletetarget", gameObject, 
                "oncomplete", "LanternTutorialOnCenter",
                "easetype", iTween.EaseType.easeOutCirc));

            // Zeroing both time scale and fixed step freezes physics and gameplay until
            // LanternTutorialOut restores them.
            Time.timeScale = 0;
            Time.fixedDeltaTime = 0;
        }
    }

    public void LanternTutorialOnCenter()
    {
        iTween.MoveTo(lanternTutorial, iTween.Hash(
                "x", -Screen.width / 2, 
                "ignoretimescale", true,
                "time", 2f, 
                "oncompletetarget", gameObject, 
                "oncomplete", "LanternTutorialOut",
                "easetype", iTween.EaseType.easeInCirc));
    }

    public void LanternTutorialOut()
    {
        Destroy(lanternTutorial);
        PersistentManager.LanternTutorialShown();
        Time.timeScale = 1;
        Time.fixedDeltaTime = GameContstants.DEFAULT_FIXED_TIMESTAMP;
    }
}
