/*
 * Runs one play session of the game scene. Awake works out the episode from the loaded scene name,
 * places episode scenery and builds the list of objects told about ninja events, and Start resets
 * the round and shows the gravity level text. The first ninja spawns only through
 * GravityLevelTextPlayed, which acts once per reset; every later ninja follows NinjaDestroyed,
 * Rate or Later. Lives are kept on the HudManager, and when they run out the game over menu slides
 * in and its GameOverManager counts up the score. Menus are hidden by parking them off screen and
 * deactivating them, and pausing zeroes Time.timeScale and Time.fixedDeltaTime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour, INinjaListener {

    public GameObject comboTextPrefab;
    public GameObject ninjaPrefab;
    private NinjaManager ninjaManager;
    private HudManager hudManager;
    private ItemSpawnManager spawnManager;
    private float currentForce = 0;
    /// <summary>
    /// Objects told about ninja events, notified in insertion order: HUD first, then the village
    /// DragonEyesController, the spawn manager, and the paddle in pad mode. This manager is not in
    /// the list itself; it passes its own NinjaHit, NinjaImpaled and NinjaDestroyed calls on to it.
    /// </summary>
    private LinkedList<INinjaListener> ninjaListeners;
    /// <summary>
    /// Set by ResetGame so that GravityLevelTextPlayed spawns a ninja only the first time it is
    /// called after a reset; later gravity level texts do not start extra spawn chains.
    /// </summary>
    private bool firstNinjaSpawn = true;
    public GameObject gravityLevelTextPrefab;
    public enum EpisodeType {VILLAGE, FORREST, VOLCANO};
    /// <summary>
    /// Static, so the episode outlives this instance and is read by GameOverManager through
    /// isVillage, isForrest and isVolcano. Before any assignment it holds default(EpisodeType),
    /// which is VILLAGE.
    /// </summary>
    private static EpisodeType _episode;
    private int _gravityLevel;
    
  

    public static EpisodeType Episode
    {
        get { return GameManager._episode; }
        set { GameManager._episode = value; }
    }

    public int GravityLevel
    {
        get { return _gravityLevel; }
        set { _gravityLevel = value; }
    }

    private GameObject pauseButton;
    private GameObject pauseMenu;
    private GameObject gameOverMenu;
    private GameObject ratingMenu;
    /// <summary>
    /// True until the first GravityLevelTextPlayed after this object is created; Replay does not
    /// reset it, so the pause button shift and village spike move happen once per scene load.
    /// </summary>
    private bool virginPlay = true;
    public GameObject paddleNormal;
    public GameObject paddleHD;
    private GameObject paddle;

    // Use this for initialization

    void Awake()
    {
        //Ads
        AdManager.HideAd(false);

        // Must run before the episode checks below and in ResetGame, since they all read the
        // static Episode it sets.
        SetupEpisode();
        GameObject.Find("layer_1").transform.localPosition = new Vector3(GScreen.width / 2, 0, 300);
        if (Episode == EpisodeType.VILLAGE)
        {
            GameObject.Find("village_spikes").transform.localPosition = new Vector3(GScreen.width / 2, -200, 0);
        }
        else if (Episode == EpisodeType.FORREST)
        {
            GameObject.Find("jungle_spikes").transform.localPosition = new Vector3(GScreen.width / 2, 0, 0);
            
        }
        else if (Episode == EpisodeType.VOLCANO)
        {
            // With ads enabled the volcano spikes sit 45 units higher on y than without.
            if (AdManager.ADS_ENABLED)
            {
                GameObject.Find("volcano_spikes").transform.localPosition = new Vector3(0, 45, 0);
            }
            else
            {
                GameObject.Find("volcano_spikes").transform.localPosition = new Vector3(0, 0, 0);
            }
        }
       
        ninjaListeners = new LinkedList<INinjaListener>();
        hudManager = GameObject.Find("game_hud").GetComponent<HudManager>();
        ninjaListeners.AddLast(hudManager);
        spawnManager = GetComponent<ItemSpawnManager>();
        // dragon_eyes is looked up only in the village episode, so only there does it join the
        // listeners, between the HUD and the spawn manager.
        if (Episode == EpisodeType.VILLAGE)
        {
            DragonEyesController eyesController = GameObject.Find("dragon_eyes").GetComponent<DragonEyesController>();
            ninjaListeners.AddLast(eyesController);
        }
        ninjaListeners.AddLast(spawnManager);


        pauseButton = GameObject.Find("pause");
        pauseMenu = GameObject.Find("pause_menu");
        gameOverMenu = GameObject.Find("game_over_menu");
        ratingMenu = GameObject.Find("rating_menu");

        // In pad mode a paddle is created from the HD or normal prefab per PortingHelper.isHD, and
        // it joins the listeners last, so it hears each event after the spawn manager.
        if (GameModeManager.GAME_MODE == GameModeManager.GameMode.PAD_MODE)
        {
            if (PortingHelper.isHD())
            {
                paddle = Instantiate(paddleHD) as GameObject;
            }
            else
            {
                paddle = Instantiate(paddleNormal) as GameObject;

            }
            ninjaListeners.AddLast(paddle.GetComponent<PaddleController>());
        }

       

    }

    void Start () {
        // Every scene object's Awake has run by now, so hudManager and the menus found in Awake
        // are ready for ResetGame.
        ResetGame();
        PlayGravityLevelText();
    }

    /// <summary>
    /// Restores the start state of a round: episode gravity and force, gravity level 1, full lives,
    /// HUD and game over counters, and all menus hidden. Used both at Start and after Replay;
    /// setting firstNinjaSpawn lets the following gravity level text start spawning again.
    /// </summary>
    private void ResetGame()
    {
        firstNinjaSpawn = true;
        if (Episode == EpisodeType.VILLAGE)
        {
            Physics.gravity = new Vector3(0, GameContstants.INITIAL_GRAVITY_VALUE_VILLAGE, 0);
            GameContstants.FORCE_VALUE = GameContstants.FORCE_VALUE_ON_START_VILLAGE;
        }
        else if (Episode == EpisodeType.FORREST)
        {
            Physics.gravity = new Vector3(0, GameContstants.INITIAL_GRAVITY_VALUE_FOREST, 0);
            GameContstants.FORCE_VALUE = GameContstants.FORCE_VALUE_ON_START_FOREST;
        }
        else if (Episode == EpisodeType.VOLCANO)
        {
            Physics.gravity = new Vector3(0, GameContstants.INITIAL_GRAVITY_VALUE_VOLCANO, 0);
            GameContstants.FORCE_VALUE = GameContstants.FORCE_VALUE_ON_START_VOLCANO;
        }
        else
        {
            // defult to forrest
            Physics.gravity = new Vector3(0, GameContstants.INITIAL_GRAVITY_VALUE_FOREST, 0);
            GameContstants.FORCE_VALUE = GameContstants.FORCE_VALUE_ON_START_FOREST;
        }
		
        GravityLevel = 1;
        hudManager.Lifes = GameContstants.INIT_LIFE_COUNT;
        hudManager.ResetHud();
        gameOverMenu.GetComponent<GameOverManager>().ResetGameOverMenu();
       
        // hide menus
        Vector3 menuPos = new Vector3(GScreen.width * 2, GScreen.height / 2, 0);
        // Menus are parked at twice the screen width, off screen to the right, and deactivated;
        // the Show methods reactivate them and tween them to the screen centre.
        pauseMenu.transform.position = menuPos;
        pauseMenu.SetActiveRecursively(false);
        gameOverMenu.transform.position = menuPos;
        gameOverMenu.SetActiveRecursively(false);
        ratingMenu.transform.position = menuPos;
        ratingMenu.SetActiveRecursively(false);

    }

    
    public void PlayGravityLevelText()
    {
        GameObject text = Instantiate(gravityLevelTextPrefab) as GameObject;
        text.GetComponent<GravityLevelTextController>().GravityLevel = GravityLevel;
    }

    /// <summary>
    /// Starts the ninja spawn chain the first time it is called after ResetGame; any further call
    /// before the next reset does nothing. On the first call per scene it also lifts the pause
    /// button by the ad height and, in the village, tweens the spikes up.
    /// </summary>
    public void GravityLevelTextPlayed()
    {
        if (firstNinjaSpawn)
        {
            firstNinjaSpawn = false;
            if (virginPlay)
            {
                // Shifts the pause button up by AdManager.GetAdHeight() once; because virginPlay
                // is cleared below, replays keep the shifted position instead of stacking shifts.
                pauseButton.transform.position = new Vector3(pauseButton.transform.position.x, pauseButton.transform.position.y + AdManager.GetAdHeight(), pauseButton.transform.position.z);               
            }

            if (Episode == EpisodeType.VILLAGE && virginPlay)
            {
                virginPlay = false;
                GameObject village = GameObject.Find("village_spikes");
                Vector3 spikePOS = village.transform.position;
				// Target height of the village spikes: 90, or 100 on HD, plus one fifth of the ad
				// height when ads are enabled; an ad height of 50 gives 90 + 10 = 100.
				float spikeY = 90;
				if(PortingHelper.isHD())
				{
					spikeY = 100;
				}

                if (AdManager.ADS_ENABLED)
                {
                    iTween.MoveTo(village, iTween.Hash("x", spikePOS.x, "y", spikeY + AdManager.GetAdHeight() * 1 / 5, "z", spikePOS.z, "time", 1));
                }
                else
                {
                    iTween.MoveTo(village, iTween.Hash("x", spikePOS.x, "y", spikeY, "z", spikePOS.z, "time", 1));
                }
            }


            // we are just simulating the ad top position but not showing the spikes
            if (virginPlay)
            {
                virginPlay = false;
            }


            // The first ninja appears 1.5 seconds after this call; later spawns from
            // NinjaDestroyed, Rate and Later wait 0.5 seconds.
            StartCoroutine(SpawnNinja(1.5f));
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so a pending spawn waits while the game is paused with
    /// timeScale 0. Listeners hear NinjaSpawned after the ninja is instantiated, and ninjaManager
    /// then points at the newest ninja for UpdateGravityAndForce.
    /// </summary>
    private IEnumerator SpawnNinja(float delay)
    {
        yield return new WaitForSeconds(delay);
        GameObject ninja = Instantiate(ninjaPrefab) as GameObject;
        foreach(INinjaListener listener in ninjaListeners) {
            listener.NinjaSpawned();
        }       
        ninjaManager = ninja.GetComponent<NinjaManager>();
    }

    /// <summary>
    /// Being hit or impaled costs one life each, taken before the listeners are told so they see
    /// the lowered count. The next ninja is spawned in NinjaDestroyed, not here.
    /// </summary>
    public void NinjaHit()
    {
        hudManager.Lifes = hudManager.Lifes - 1;
        foreach (INinjaListener listener in ninjaListeners)
        {
            listener.NinjaHit();
        }
    }

    public void NinjaImpaled()
    {
        hudManager.Lifes = hudManager.Lifes - 1;
        foreach (INinjaListener listener in ninjaListeners)
        {
            listener.NinjaImpaled();
        }
    }


    /// <summary>
    /// Listeners are notified first, then the remaining lives decide the next step: above zero,
    /// either the rating menu opens (its Rate and Later buttons spawn the next ninja) or a ninja
    /// spawns after 0.5 seconds; at zero or below, the HUD is marked game over and the game over
    /// menu slides in.
    /// </summary>
    public void NinjaDestroyed()
    {
        foreach (INinjaListener listener in ninjaListeners)
        {
            listener.NinjaDestroyed();
        }
        if (hudManager.Lifes > 0)
        {
            bool shouldRate = PersistentManager.ShowRateMenu();
           
            if (shouldRate)
            {
                ShowRatingMenu();
            }
            else
            {
                StartCoroutine(SpawnNinja(0.5f));
            }
        } else {
            hudManager.GameOver = true;
            ShowGameOverMenu();
        }
    }
    // INinjaListener implementation

    public void NinjaSpawned()
    {
       
    }
     
    // Update is called once per frame
    void Update()
    {
        // The episode's starting gravity. Level-up checks begin only once gravity.y has dropped
        // below it, so the value set by ResetGame never counts as a new level.
        float gravityThreshold;
        if (Episode == EpisodeType.VILLAGE)
        {
            gravityThreshold = GameContstants.INITIAL_GRAVITY_VALUE_VILLAGE;
        }
        else if (Episode == EpisodeType.FORREST)
        {
            gravityThreshold = GameContstants.INITIAL_GRAVITY_VALUE_FOREST;
        }
        else if (Episode == EpisodeType.VOLCANO)
        {
            gravityThreshold = GameContstants.INITIAL_GRAVITY_VALUE_VOLCANO;
        }
        else
        {
            gravityThreshold = GameContstants.INITIAL_GRAVITY_VALUE_FOREST;
        }

        if (Physics.gravity.y < gravityThreshold)
        {
            // A level is reached when gravity.y is an exact multiple of GRAVITY_NEXT_THRESHOLD;
            // with a threshold of 5, a y of -15 matches and -13 does not.
            if (Physics.gravity.y % GameContstants.GRAVITY_NEXT_THRESHOLD == 0)
            {
                // Update runs every frame while gravity stays on the same multiple, so this flag
                // lets only the first such frame raise the level; it clears once gravity leaves
                // the multiple, ready for the next one.
                if (!gravityLevelTextShown)
                {
                    gravityLevelTextShown = true;
                    GravityLevel++;
                    PlayGravityLevelText();
                }
            } else
            {
                gravityLevelTextShown = false;
            }
        }
    }

    private bool gravityLevelTextShown = false;

    /// <summary>
    /// Lowers Physics.gravity.y by GRAVITY_INCREMENT_VALUE and keeps x and z; this is the value
    /// Update watches for level changes. It then asks the newest ninja's NinjaManager to update its
    /// force.
    /// </summary>
    public void UpdateGravityAndForce()
    {
        Vector3 gravity = Physics.gravity;
        float val = Physics.gravity.y;
        val -= GameContstants.GRAVITY_INCREMENT_VALUE;
        Vector3 newGrav = new Vector3(gravity.x, val, gravity.z);
        Physics.gravity = newGrav;
        currentForce = ninjaManager.UpdateForce();
    }

    public void EnablePauseButton(bool enable)
    {
        pauseButton.SetActiveRecursively(enable);
    }

    public void PauseGame()
    {
        EnablePauseButton(false);
        pauseMenu.SetActiveRecursively(true);

        Vector3 endPos = new Vector3(GScreen.width / 2, GScreen.height / 2, 0);
        // ignoretimescale lets the menu slide in even though timeScale is set to 0 just below.
        iTween.MoveTo(pauseMenu, iTween.Hash("x", endPos.x, "y", endPos.y, "z", endPos.z, "time", 0.5f, "ignoretimescale", true));

        // Zeroing both halts scaled-time motion and physics steps; PauseMenuOut and GoToMenu
        // restore them to 1 and DEFAULT_FIXED_TIMESTAMP.
        Time.timeScale = 0;
        Time.fixedDeltaTime = 0;
    }

    public void ResumeGame()
    {
        // Time stays stopped until the menu has slid off. iTween then calls PauseMenuOut by name,
        // so renaming that method breaks resuming.
        iTween.MoveTo(pauseMenu, iTween.Hash("x", GScreen.width * 2, "ignoretimescale", true, "time", 0.5f, "oncompletetarget", gameObject, "oncomplete", "PauseMenuOut"));

    }

    private void PauseMenuOut()
    {
        EnablePauseButton(true);
        pauseMenu.SetActiveRecursively(false);
        Time.timeScale = 1;
        Time.fixedDeltaTime = GameContstants.DEFAULT_FIXED_TIMESTAMP;
    }

    public void GoToMenu()
    {
        try
        {
            iTween.Stop();
        } catch (System.Exception) {
            Debug.LogError("Failed to stop itween");
        }
        // Time.timeScale is global and survives a scene load, so it is restored here in case the
        // menu was reached from the paused state.
        Time.timeScale = 1;
        Time.fixedDeltaTime = GameContstants.DEFAULT_FIXED_TIMESTAMP;
        // Best score and gravity are saved before the scene is replaced.
        SavePointsAndGravity();
        Application.LoadLevel(PortingHelper.GetLevelId("main_menu"));
    }

    void ShowGameOverMenu()
    {
        EnablePauseButton(false);
        gameOverMenu.SetActiveRecursively(true);
        // The menu is activated recursively before SetupHighs runs, so a high text hidden at an
        // earlier game over shows again unless SetupHighs hides it once more.
        gameOverMenu.GetComponent<GameOverManager>().SetupHighs();
        Vector3 menuPos = new Vector3(GScreen.width / 2, GScreen.height / 2, 0);
        // we don't scale for time there yet.
        iTween.MoveTo(gameOverMenu, iTween.Hash("x", menuPos.x, "y", menuPos.y, "z", menuPos.z, "time", 0.5f, "oncompletetarget", gameObject, "oncomplete", "GameOverMenuIn"));
        
    }

    void ShowRatingMenu()
    {
        EnablePauseButton(false);
        ratingMenu.SetActiveRecursively(true);
        Vector3 menuPos = new Vector3(GScreen.width / 2, GScreen.height / 2, 0);
        iTween.MoveTo(ratingMenu, iTween.Hash("x", menuPos.x, "y", menuPos.y, "z", menuPos.z, "time", 0.5f));
    }

    

    /// <summary>
    /// Called by iTween when the game over menu finishes sliding in; the score count-up starts only
    /// then.
    /// </summary>
    public void GameOverMenuIn()
    {
        gameOverMenu.GetComponent<GameOverManager>().StartCounting();
    }

	public void Replay()
	{
        // Slides the game over menu off screen; GameOverMenuOut then resets the round and plays
        // the gravity text, which can restart spawning because ResetGame set firstNinjaSpawn.
        iTween.MoveTo(gameOverMenu, iTween.Hash("x", GScreen.width * 2, "ignoretimescale", true, "time", 0.5f, "oncompletetarget", gameObject, "oncomplete", "GameOverMenuOut"));

    }

    public void GameOverMenuOut()
    {
        EnablePauseButton(true);
        ResetGame();
        PlayGravityLevelText();
    }

    public void SavePointsAndGravity() 
    {
        bool isTouchMode = GameModeManager.GAME_MODE == GameModeManager.GameMode.TOUCH_MODE;
        // Points include those still pending in PointsToAppend, and gravity comes from the HUD's
        // level rather than this object's GravityLevel.
        float points = hudManager.Points + hudManager.PointsToAppend;
        float grav = hudManager.GravityLevel;
        if (Episode == EpisodeType.VILLAGE)
		{
            PersistentManager.SaveFloatValue(isTouchMode ? PersistentManager.VILLAGE_BEST_SCORE_PARAM : PersistentManager.VILLAGE_BEST_SCORE_PARAM_PADDLE, points, true);
            PersistentManager.SaveFloatValue(isTouchMode ? PersistentManager.VILLAGE_BEST_GRAVITY_PARAM : PersistentManager.VILLAGE_BEST_GRAVITY_PARAM_PADDLE, grav, true);
		}
		if (Episode == EpisodeType.FORREST)
		{
            PersistentManager.SaveFloatValue(isTouchMode ? PersistentManager.FORREST_BEST_SCORE_PARAM : PersistentManager.FORREST_BEST_SCORE_PARAM_PADDLE, points, true);
            PersistentManager.SaveFloatValue(isTouchMode ? PersistentManager.FORREST_BEST_GRAVITY_PARAM : PersistentManager.FORREST_BEST_GRAVITY_PARAM_PADDLE, grav, true);
		}
		if (Episode == EpisodeType.VOLCANO)
		{
            PersistentManager.SaveFloatValue(isTouchMode ? PersistentManager.VOLCANO_BEST_SCORE_PARAM : PersistentManager.VOLCANO_BEST_SCORE_PARAM_PADDLE, points, true);
            PersistentManager.SaveFloatValue(isTouchMode ? PersistentManager.VOLCANO_BEST_GRAVITY_PARAM : PersistentManager.VOLCANO_BEST_GRAVITY_PARAM_PADDLE, grav, true);
        }
    }

    private static void SetupEpisode()
    {
        // The episode is chosen by the prefix of the scene name; a name matching none leaves the
        // previous static value in place.
        string episode = Application.loadedLevelName;
        if (episode.StartsWith("village"))
        {
            Episode = EpisodeType.VILLAGE;
        } else if (episode.StartsWith("forrest"))
        {
            Episode = EpisodeType.FORREST;
        } else if (episode.StartsWith("volcano"))
        {
            Episode = EpisodeType.VOLCANO;
        }

        Debug.Log("SELECTED EPISODE -> " + episode);
    } 

    public static bool isVillage()
    {
        return Episode == GameManager.EpisodeType.VILLAGE;
    } 

    public static bool isForrest()
    {
        return Episode == GameManager.EpisodeType.FORREST;
    } 

    public static bool isVolcano()
    {
        return Episode == GameManager.EpisodeType.VOLCANO;
    }

    public void Rate()
    {
        // first call rate set and then open URL - to render the link
        PersistentManager.SetRated();
        // Rating is recorded before the link opens. The menu then slides out, play resumes with a
        // ninja after 0.5 seconds, and 1000 points are shown as a combo text and added to the
        // HUD's pending points.
        Application.OpenURL(GameContstants.ANDROID_RATE_APP_LINK);
        RatingMenuGoOut();
        // post the ratings :-)
        StartCoroutine(SpawnNinja(0.5f));
        // mega bonus
        GameObject comboText = Instantiate(comboTextPrefab, new Vector3(GScreen.width / 2, GScreen.height / 2, 0), Quaternion.identity) as GameObject;
        comboText.GetComponent<ComboTextController>().Points = 1000;
        comboText.GetComponent<ComboTextController>().ComboText = "^5!! MEGA BONUS !!";
        hudManager.PointsToAppend += 1000;
    }

    /// <summary>
    /// Declining only resumes play: the next ninja spawns after 0.5 seconds and the rating menu
    /// slides away.
    /// </summary>
    public void Later()
    {
        StartCoroutine(SpawnNinja(0.5f));
        RatingMenuGoOut();
    }

    private void RatingMenuGoOut()
    {
        // When this tween completes, RatingMenuOut is invoked by name; it re-enables the pause
        // button and deactivates the menu.
        iTween.MoveTo(ratingMenu, iTween.Hash("x", GScreen.width * 2, "ignoretimescale", true, "time", 0.5f, "oncompletetarget", gameObject, "oncomplete", "RatingMenuOut"));

    }

    public void RatingMenuOut()
    {
        EnablePauseButton(true);
        ratingMenu.SetActiveRecursively(false);
    }
}
