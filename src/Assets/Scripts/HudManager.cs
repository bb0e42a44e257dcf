/*
 * Shows lives, score and gravity level on the HUD and decides when a new episode unlocks. Earned
 * points wait in a pending pool. Update moves them into the shown score one per frame while play
 * goes on, or all at once after game over. Each change is copied into HudManager.STATIC_POINTS and
 * ItemSpawnManager.ONE_LIFE_POINTS, which ItemSpawnManager reads to pick what to spawn and how
 * often. When the score passes an episode threshold, it stores the unlock and best values for the
 * current control mode and slides a banner across through iTween callbacks. It also keeps the list
 * of bubble items that ItemSpawnManager asks for the lantern.
 */
using System.Collections.Generic;
using UnityEngine;

public class HudManager : MonoBehaviour, INinjaListener, ITouchListener {

    private GameManager manager;
    private ItemSpawnManager itemSpawnManager;
        
    private tk2dTextMesh lifeValueText;
    private tk2dTextMesh pointsValueText;   
    private tk2dTextMesh gravityLevelText;
        
    private tk2dSprite lifeSprite;
    
    /// <summary>
    /// Static copy of the shown score, so other classes can read it without a HudManager reference;
    /// ItemSpawnManager compares it with its spawn thresholds.
    /// </summary>
    public static float STATIC_POINTS = 0;
    /// <summary>
    /// Points earned but not yet shown; Update drains this into Points.
    /// </summary>
    public int PointsToAppend {
    	get {
    		return _pointsToAppend;
    	} 
    	set {
    		_pointsToAppend = value;
    	}
    }
    
   	public int Points {
    	get {
    		return _points;
    	} 
    	set {
    		_points = value;
    	}
    }
    
    public int Lifes {
    	get {
    		return _lifes;
    	} 
    	set {
    		_lifes = value;
    	}
    }
    
    public int GravityLevel {
    	get {
    		return _gravityLevel;
    	} 
    	set {
    		_gravityLevel = value;
    	}
    }
    
    public bool GameOver {
    	get {
    		return _gameOver;
    	} 
    	set {
    		_gameOver = value;
    	}
    }
    
    /// <summary>
    /// Finds HUD objects by scene name, so an object missing or renamed in the scene fails here.
    /// Start calls ResetHud, which writes to these text meshes, so this lookup has to run first.
    /// </summary>
    private void Awake () {
		GameObject control = GameObject.Find("game_manager");
		
		newEpisodeUnlocked = GameObject.Find("new_episode_unlocked");
		// Parks the banner off screen to the right at twice the screen width, hidden, until
		// ShowNewEpisodeUnlocked brings it in.
		Vector3 pos = new Vector3(GScreen.width * 2, GScreen.height / 2, 0);
		newEpisodeUnlocked.transform.position = pos;
		newEpisodeUnlocked.SetActiveRecursively(false);
		
		manager = control.GetComponent<GameManager>();
		itemSpawnManager = control.GetComponent<ItemSpawnManager>();
		
		registeredItems = new LinkedList<ItemInBubbleWithActionController>();
		    	
    	lifeValueText = GameObject.Find("life_value").GetComponent<tk2dTextMesh>();
    	pointsValueText = GameObject.Find("points").GetComponent<tk2dTextMesh>();
    	gravityLevelText = GameObject.Find("gravity_level").GetComponent<tk2dTextMesh>();
    }
    
    private void Start() {
    	ResetHud();
    }
    
    /// <summary>
    /// Clears the score, pending points and game-over flag and sets gravity back to 1. Lifes is
    /// left as it is and only redrawn.
    /// </summary>
    public void ResetHud() {
    	PointsToAppend = 0;
    	Points = 0;
    	STATIC_POINTS = 0;
    	GravityLevel = 1;
    	GameOver = false;
    	
    	lifeValueText.text = Lifes + string.Empty;
    	lifeValueText.Commit();
    	
    	pointsValueText.text = Points + string.Empty;
    	pointsValueText.Commit();
    	
    	gravityLevelText.text = "G-" + GravityLevel;
    	gravityLevelText.Commit();
    }
    
    public void AddLife() {
    	Lifes++;
    	lifeValueText.text = Lifes + string.Empty;
    	lifeValueText.Commit();
    }
    
    /// <summary>
    /// While playing, at most one pending point is shown per frame, so 5 pending points take 5
    /// frames to count up. After game over the whole pool is added in one step, so the final score
    /// is shown at once.
    /// </summary>
    private void Update()
    {
    	if (!GameOver) 
    	{
    		if (PointsToAppend > 0 )
    		{
    			PointsToAppend -= 1;
    			Points += 1;
    			
    			pointsValueText.text = Points + string.Empty;
    			pointsValueText.Commit();
    			
    			STATIC_POINTS = Points;
    			// ONE_LIFE_POINTS grows by the same amount as Points, but ItemSpawnManager sets it
    			// back to zero when the ninja spawns or is impaled, so it counts only the points
    			// of the current life.
    			ItemSpawnManager.ONE_LIFE_POINTS += 1;
    		}
    	}
    	else 
    	{
    		if (PointsToAppend > 0) 
    		{
    			int d = PointsToAppend;
    			PointsToAppend = 0;
    			Points += d;
    			
    			pointsValueText.text = Points + string.Empty;
    			pointsValueText.Commit();
    			
    			STATIC_POINTS = Points;
    			ItemSpawnManager.ONE_LIFE_POINTS += d;
    		}
    	}
    	
		// Touch mode and paddle mode keep separate unlock flags, scores and gravity records, so
		// every persistent key below is chosen by GAME_MODE.
		bool forrestUnlocked;
		bool volcanoUnlocked;
		if (GameModeManager.GAME_MODE == GameModeManager.GameMode.TOUCH_MODE) {
    		forrestUnlocked = PersistentManager.FORREST_UNLOCKED;
    		volcanoUnlocked = PersistentManager.VOLCANO_UNLOCKED;
		}
		else {
			forrestUnlocked = PersistentManager.FORREST_UNLOCKED_PADDLE;
    		volcanoUnlocked = PersistentManager.VOLCANO_UNLOCKED_PADDLE;
		}
    	
    	
    	// Runs every frame. It is held back only by the unlock flag read above, so the unlock
    	// happens in the village episode once the score reaches the forest threshold.
    	if (!forrestUnlocked && GameManager.isVillage() && 
    				STATIC_POINTS >= GameContstants.FORREST_UNLOCKED_POINTS) {
    		
    		if (GameModeManager.GAME_MODE == GameModeManager.GameMode.TOUCH_MODE) {
    			PersistentManager.UnlockEpisode(PersistentManager.FORREST_LOCK_PARAM);
    		}
    		else {
    			PersistentManager.UnlockEpisode(PersistentManager.FORREST_LOCK_PARAM_PADDLE);
    		}
    		
			ShowNewEpisodeUnlocked();
			
    		if (GameModeManager.GAME_MODE == GameModeManager.GameMode.TOUCH_MODE) {		
				// Points and GravityLevel are ints saved as float values under the episode's
				// best-score keys.
				PersistentManager.SaveFloatValue(PersistentManager.VILLAGE_BEST_SCORE_PARAM, Points, true);
				PersistentManager.SaveFloatValue(PersistentManager.VILLAGE_BEST_GRAVITY_PARAM, GravityLevel, true);
			}
			else {
				PersistentManager.SaveFloatValue(PersistentManager.VILLAGE_BEST_SCORE_PARAM_PADDLE, Points, true);
				PersistentManager.SaveFloatValue(PersistentManager.VILLAGE_BEST_GRAVITY_PARAM_PADDLE, GravityLevel, true);
			}
    	}
    	
    	// Same steps as the forest unlock, for reaching the volcano from the forest episode.
    	if (!volcanoUnlocked && GameManager.isForrest() &&
    				STATIC_POINTS >= GameContstants.VOLCANO_UNLOCKED_POINTS ) {
    		
    		if (GameModeManager.GAME_MODE == GameModeManager.GameMode.TOUCH_MODE) {
    			PersistentManager.UnlockEpisode(PersistentManager.VOLCANO_LOCK_PARAM);
    		}
    		else {
    			PersistentManager.UnlockEpisode(PersistentManager.VOLCANO_LOCK_PARAM_PADDLE);
    		}
    		
    		ShowNewEpisodeUnlocked();

			if (GameModeManager.GAME_MODE == GameModeManager.GameMode.TOUCH_MODE) {		
				PersistentManager.SaveFloatValue(PersistentManager.FORREST_BEST_SCORE_PARAM, Points, true);
				PersistentManager.SaveFloatValue(PersistentManager.FORREST_BEST_GRAVITY_PARAM, GravityLevel, true);
			}
			else {
				PersistentManager.SaveFloatValue(PersistentManager.FORREST_BEST_SCORE_PARAM_PADDLE, Points, true);
				PersistentManager.SaveFloatValue(PersistentManager.FORREST_BEST_GRAVITY_PARAM_PADDLE, GravityLevel, true);
			}
    	}
    }
    
    /// <summary>
    /// Turns off the pause button while the banner moves, then slides the banner to the screen
    /// centre in 0.5 s. iTween then calls NewEpisodeUnlockedOnCenter by name on this object.
    /// </summary>
    private void ShowNewEpisodeUnlocked() {
    	manager.EnablePauseButton(false);
    	
		newEpisodeUnlocked.SetActiveRecursively(true);
		
		Vector3 center = new Vector3(GScreen.width / 2, GScreen.height / 2, 0);
		
		iTween.MoveTo(newEpisodeUnlocked, iTween.Hash("x", center.x, "y", center.y, "z", center.z, "time", 0.5f,
			"oncompletetarget", gameObject, "oncomplete", "NewEpisodeUnlockedOnCenter"));

    }
    
    /// <summary>
    /// Named by string in the iTween oncomplete above, so renaming it breaks the chain. After a 0.5
    /// s pause the banner moves linearly off the left edge and NewEpisodeUnlockedAway is called.
    /// </summary>
    public void NewEpisodeUnlockedOnCenter() {
		Vector3 dest = new Vector3(-GScreen.width, GScreen.height / 2, 0);
		iTween.MoveTo(newEpisodeUnlocked, iTween.Hash("x", dest.x, "y", dest.y, "z", dest.z, "delay", 0.5f, 
			"oncompletetarget", gameObject, "oncomplete", "NewEpisodeUnlockedAway", "easetype", iTween.EaseType.linear, "time", 0.5f));
		
    
    }
    
    /// <summary>
    /// End of the banner chain: turns the pause button back on and hides the banner until the next
    /// unlock.
    /// </summary>
    public void NewEpisodeUnlockedAway() {
    	
    	Debug.Log("!!! NewEpisodeUnlockedAway !!!");
    	
    	manager.EnablePauseButton(true);
    	
    	newEpisodeUnlocked.SetActiveRecursively(false);
    }
    
    public void NinjaHit() {
    }
    
    /// <summary>
    /// An impale drops every registered bubble item, so later lookups such as
    /// GetLanternBonusController return null until items are registered again.
    /// </summary>
    public void NinjaImpaled() {
    	lifeValueText.text = Lifes + string.Empty;
    	lifeValueText.Commit();
    	
    	registeredItems.Clear();
    }
    
    public void NinjaDestroyed() {
    	lifeValueText.text = Lifes + string.Empty;
    	lifeValueText.Commit();
    }
    
    public void NinjaSpawned() {
    	lifeValueText.text = Lifes + string.Empty;
    	lifeValueText.Commit();
    }
    
    private int _pointsToAppend;
    private int _points;
    private int _lifes;
    private int _gravityLevel;
    private bool _gameOver;
    
    private GameObject newEpisodeUnlocked;
    
    private float elapsedTime = 0;
    
    /// <summary>
    /// Adds the item at the end with no duplicate check, so the same type may be registered more
    /// than once.
    /// </summary>
    public void RegisterItemOnHud(ItemInBubbleWithActionController item) {
    	registeredItems.AddLast(item);
    }
    
    public bool isRegistered(ItemInBubbleWithActionController.ItemType _itemType) {
    
    	foreach (ItemInBubbleWithActionController item in registeredItems) {
	    	if (item.itemType == _itemType) {
	    		return true;
	    	}
    	}
    	
    	return false;
    }
    
    
    /// <summary>
    /// Removes and returns only the first item of the given type, or returns null if none is
    /// registered.
    /// </summary>
    public ItemInBubbleWithActionController UnregisterItemOnHud(ItemInBubbleWithActionController.ItemType _itemType) {
    	ItemInBubbleWithActionController result = null;
    	
    	foreach (ItemInBubbleWithActionController item in registeredItems) {
    	
    		if (item.itemType == _itemType) {
    			result = item;
    			break;
    		}
    	}
    	
    	if (result != null) {
    		registeredItems.Remove(result);
    	}
    	
    	return result;
    }
    
    /// <summary>
    /// Returns the first LANTERN item. Any item registered with that type must be a
    /// LanternBonusController, or the cast throws.
    /// </summary>
    public LanternBonusController GetLanternBonusController() {
    	foreach (ItemInBubbleWithActionController item in registeredItems) {
    		if (item.itemType == ItemInBubbleWithActionController.ItemType.LANTERN) {
    			return (LanternBonusController)item;
    		}
    	}
    	
    	return null;	
    }
    
	private LinkedList<ItemInBubbleWithActionController> registeredItems;
	
	/// <summary>
	/// Stores the level and redraws it as "G-" and the number, for example "G-3".
	/// </summary>
	public void SetGravityLevel(int gravityLevel) {
		GravityLevel = gravityLevel;
		gravityLevelText.text = "G-" + GravityLevel;
		gravityLevelText.Commit();
	}
	
	public void Touched(TouchController.TouchObject touch) {
	}
}
