/*
 * Keeps player settings and progress in PlayerPrefs and mirrors some of them in static flags:
 * music and sound switches, episode unlocks for touch and paddle modes, best scores and gravities,
 * the ad switch, a rate-prompt counter and a lantern-tutorial counter. Reads pass a sentinel
 * default, so a missing key can be told apart and seeded on first run. The static flags keep their
 * initial values until the Setup methods load them. Every write is followed by PlayerPrefs.Save.
 */
using UnityEngine;
public class PersistentManager {
	
	/// <summary>
	/// Both default to false until SetupMusicAndSound, SaveMusic or SaveSound assigns them from a
	/// stored 0 or 1.
	/// </summary>
	public static bool MUSIC_ENABLED;
	public static bool SOUND_ENABLED;
	
	/// <summary>
	/// In-memory unlock flags for touch mode; SetupEpisodeLocks(true) and the Lock and Unlock
	/// methods keep them in step with the stored keys.
	/// </summary>
	public static bool VILLAGE_UNLOCKED = false;
	public static bool FORREST_UNLOCKED = false;
	public static bool VOLCANO_UNLOCKED = false;
	
	// PADDLE episode locks.
	public static bool VILLAGE_UNLOCKED_PADDLE = false;
	public static bool FORREST_UNLOCKED_PADDLE = false;
	public static bool VOLCANO_UNLOCKED_PADDLE = false;
	
	
	/// <summary>
	/// Sentinel returned when a key is missing; a stored value equal to it is treated as missing
	/// too.
	/// </summary>
	public static int DEFAULT_PARAM_NO_VALUE = -1;
	public static float DEFAULT_FLOAT_PARAM_NO_VALUE = -1;
	
	private static string MUSIC_PARAM = "music_enabled";
	private static string SOUND_PARAM = "sound_enabled";
	
	/// <summary>
	/// Lock keys store 1 for unlocked and 0 for locked; the _PADDLE set holds the paddle-mode state
	/// separately.
	/// </summary>
	public static string VILLAGE_LOCK_PARAM = "VILLAGE_LOCKED_PARAM";
	public static string FORREST_LOCK_PARAM = "FORREST_LOCKED_PARAM";
	public static string VOLCANO_LOCK_PARAM = "VOLCANO_LOCKED_PARAM";
	
	public static string VILLAGE_LOCK_PARAM_PADDLE = "VILLAGE_LOCKED_PARAM_PADDLE";
	public static string FORREST_LOCK_PARAM_PADDLE = "FORREST_LOCKED_PARAM_PADDLE";
	public static string VOLCANO_LOCK_PARAM_PADDLE = "VOLCANO_LOCKED_PARAM_PADDLE";
	
	
	//// BEST SCORES
	// TOUCH
	public static string VILLAGE_BEST_SCORE_PARAM = "VILLAGE_BEST_SCORE_PARAM";
	/// <summary>
	/// Each episode keeps a best score and a best gravity per mode, read and written through
	/// GetBestValue and SaveFloatValue.
	/// </summary>
	public static string VILLAGE_BEST_GRAVITY_PARAM = "VILLAGE_BEST_GRAVITY_PARAM";
	
	public static string FORREST_BEST_SCORE_PARAM = "FORREST_BEST_SCORE_PARAM";
	public static string FORREST_BEST_GRAVITY_PARAM = "FORREST_BEST_GRAVITY_PARAM";
	
	public static string VOLCANO_BEST_SCORE_PARAM = "VOLCANO_BEST_SCORE_PARAM";
	public static string VOLCANO_BEST_GRAVITY_PARAM = "VOLCANO_BEST_GRAVITY_PARAM";
	
	// PADDLE
	public static string VILLAGE_BEST_SCORE_PARAM_PADDLE = "VILLAGE_BEST_SCORE_PARAM_PADDLE";
	public static string VILLAGE_BEST_GRAVITY_PARAM_PADDLE = "VILLAGE_BEST_GRAVITY_PARAM_PADDLE";
	
	public static string FORREST_BEST_SCORE_PARAM_PADDLE = "FORREST_BEST_SCORE_PARAM_PADDLE";
	public static string FORREST_BEST_GRAVITY_PARAM_PADDLE = "FORREST_BEST_GRAVITY_PARAM_PADDLE";
	
	public static string VOLCANO_BEST_SCORE_PARAM_PADDLE = "VOLCANO_BEST_SCORE_PARAM_PADDLE";
	public static string VOLCANO_BEST_GRAVITY_PARAM_PADDLE = "VOLCANO_BEST_GRAVITY_PARAM_PADDLE";
	
	// RATE
	private static float SHOW_RATE_TIME = 5f;
	
	// LANTERN NOTIFICTAION
	public static float MAX_SHOW_LANTERN_TUTORIAL_COUNT = 2f;
	
	/**
	 * MUSIC - SOUND parameters.
	 */
	public static void SetupMusicAndSound() {
		// A missing key is seeded with 1, and SaveMusic also sets MUSIC_ENABLED, so music and
		// sound start enabled on first run; a stored value other than 0 or 1 leaves the flag as it
		// is.
		int musicParam = GetMusic();
		
		if (musicParam == DEFAULT_PARAM_NO_VALUE) {
			SaveMusic(1);
		}
		else if (musicParam == 1) {
			MUSIC_ENABLED = true;
		}
		else if (musicParam == 0) {
			MUSIC_ENABLED = false;
		}
		
		int soundParam = GetSound();
		 
		if (soundParam == DEFAULT_PARAM_NO_VALUE) {
			SaveSound(1);
		}
		else if (soundParam == 1) {
			SOUND_ENABLED = true;
		}
		else if (soundParam == 0) {
			SOUND_ENABLED = false;
		}
		
		Debug.Log("[SetupMusicAndSound] SOUND_ENABLED -> " + SOUND_ENABLED);
		Debug.Log("[SetupMusicAndSound] MUSIC_ENABLED -> " + MUSIC_ENABLED);
	}
	
	public static int GetMusic() {
		// Returns -1 when the key has never been written.
		return PlayerPrefs.GetInt(MUSIC_PARAM, DEFAULT_PARAM_NO_VALUE);
	}
	
	public static void SaveMusic(int musicValue) {
		// Only 0 and 1 change MUSIC_ENABLED, but any value is stored as given.
		if (musicValue == 0) {
			MUSIC_ENABLED = false;
		}
		else if (musicValue == 1) {
			MUSIC_ENABLED = true;
		}
		
		PlayerPrefs.SetInt(MUSIC_PARAM, musicValue);
		PlayerPrefs.Save();
		Debug.Log("[SaveMusic] MUSIC_ENABLED -> " + MUSIC_ENABLED);
	}
	
	public static int GetSound() {
		return PlayerPrefs.GetInt(SOUND_PARAM, DEFAULT_PARAM_NO_VALUE);
	}
	
	public static void SaveSound(int soundValue) {
		if (soundValue == 0) {
			SOUND_ENABLED = false;
		}
		else if (soundValue == 1) {
			SOUND_ENABLED = true;
		}
		
		PlayerPrefs.SetInt(SOUND_PARAM, soundValue);
		PlayerPrefs.Save();
		Debug.Log("[SaveSound] SOUND_ENABLED -> " + SOUND_ENABLED);
	}
	
	/**
	 * EPISODE LOCKS.
	 */
	public static void SetupEpisodeLocks(bool touchMode) {
		// The ternary picks the touch or paddle key. A missing village key is unlocked, while
		// missing forest and volcano keys below are locked, so only the village is open on first
		// run.
		int villageLock = GetEpisodeLock(touchMode ? VILLAGE_LOCK_PARAM : VILLAGE_LOCK_PARAM_PADDLE);
		
		if (villageLock == DEFAULT_PARAM_NO_VALUE) {
			UnlockEpisode(touchMode ? VILLAGE_LOCK_PARAM : VILLAGE_LOCK_PARAM_PADDLE);
		}
		else if (villageLock == 1) {
			if (touchMode) {
				VILLAGE_UNLOCKED = true;
			}
			else {
				VILLAGE_UNLOCKED_PADDLE = true;
			}
		}
		else if (villageLock == 0) {
			if (touchMode) {
				VILLAGE_UNLOCKED = false;
			}
			else {
				VILLAGE_UNLOCKED_PADDLE = false;
			}
		}
		
		int forrestLock = GetEpisodeLock(touchMode ? FORREST_LOCK_PARAM : FORREST_LOCK_PARAM_PADDLE);
		
		if (forrestLock == DEFAULT_PARAM_NO_VALUE) {
			LockEpisode(touchMode ? FORREST_LOCK_PARAM : FORREST_LOCK_PARAM_PADDLE);
		}
		else if (forrestLock == 1) {
			if (touchMode) {
				FORREST_UNLOCKED = true;
			}
			else {
				FORREST_UNLOCKED_PADDLE = true;
			}
		}
		else if (forrestLock == 0) {
			if (touchMode) {
				FORREST_UNLOCKED = false;
			}
			else {
				FORREST_UNLOCKED_PADDLE = false;
			}
		}
		
		int volcanoLock = GetEpisodeLock(touchMode ? VOLCANO_LOCK_PARAM : VOLCANO_LOCK_PARAM_PADDLE);
		
		if (volcanoLock == DEFAULT_PARAM_NO_VALUE) {
			LockEpisode(touchMode ? VOLCANO_LOCK_PARAM : VOLCANO_LOCK_PARAM_PADDLE);
		}
		else if (volcanoLock == 1) {
			if (touchMode) {
				VOLCANO_UNLOCKED = true;
			}
			else {
				VOLCANO_UNLOCKED_PADDLE = true;
			}
		}
		else if (volcanoLock == 0) {
			if (touchMode) {
				VOLCANO_UNLOCKED = false;
			}
			else {
				VOLCANO_UNLOCKED_PADDLE = false;
			}
		}
	}
	
	public static int GetEpisodeLock(string episodeParamName) {
		return PlayerPrefs.GetInt(episodeParamName, DEFAULT_PARAM_NO_VALUE);
	}
	
	/// <summary>
	/// Writes 1, then sets the matching static flag by string comparison; a name that matches none
	/// of the six keys is stored but changes no flag.
	/// </summary>
	public static void UnlockEpisode(string episodeParamName) {
		PlayerPrefs.SetInt(episodeParamName, 1);
		PlayerPrefs.Save();
		Debug.Log("[UnlockEpisode] " + episodeParamName + " UNLOCKED");
		
		if (episodeParamName == VILLAGE_LOCK_PARAM) {
			VILLAGE_UNLOCKED = true;
		}
		else if (episodeParamName == FORREST_LOCK_PARAM) {
			FORREST_UNLOCKED = true;	
		}
		else if (episodeParamName == VOLCANO_LOCK_PARAM) {
			VOLCANO_UNLOCKED = true;	
		}
		else if (episodeParamName == VILLAGE_LOCK_PARAM_PADDLE) {
			VILLAGE_UNLOCKED_PADDLE = true;
		}
		else if (episodeParamName == FORREST_LOCK_PARAM_PADDLE) {
			FORREST_UNLOCKED_PADDLE = true;	
		}
		else if (episodeParamName == VOLCANO_LOCK_PARAM_PADDLE) {
			VOLCANO_UNLOCKED_PADDLE = true;	
		}
	}
	
	/// <summary>
	/// Mirrors UnlockEpisode, writing 0 and clearing the matching flag.
	/// </summary>
	public static void LockEpisode(string episodeParamName) {
		PlayerPrefs.SetInt(episodeParamName, 0);
		PlayerPrefs.Save();
		Debug.Log("[LockEpisode] " + episodeParamName + " LOCKED");
		
		if (episodeParamName == VILLAGE_LOCK_PARAM) {
			VILLAGE_UNLOCKED = false;
		}
		else if (episodeParamName == FORREST_LOCK_PARAM) {
			FORREST_UNLOCKED = false;	
		}
		else if (episodeParamName == VOLCANO_LOCK_PARAM) {
			VOLCANO_UNLOCKED = false;	
		}
		else if (episodeParamName == VILLAGE_LOCK_PARAM_PADDLE) {
			VILLAGE_UNLOCKED_PADDLE = false;
		}
		else if (episodeParamName == FORREST_LOCK_PARAM_PADDLE) {
			FORREST_UNLOCKED_PADDLE = false;	
		}
		else if (episodeParamName == VOLCANO_LOCK_PARAM_PADDLE) {
			VOLCANO_UNLOCKED_PADDLE = false;	
		}
	}
	
	/**
	 * ACHIEVEMENT KEEPER.
	 **/
	public static void SetupAchievements(bool touchMode) {
		// Reads all six values of one mode only to log them; since GetBestValue seeds missing keys
		// with 0, this call also creates those keys on first run.
		string mode = "";
		
		if (touchMode) {
			mode = "TOUCH ";
		}
		else {
			mode = "PADDLE ";
		}
		
		float villageScore = GetBestValue(touchMode? VILLAGE_BEST_SCORE_PARAM : VILLAGE_BEST_SCORE_PARAM_PADDLE);
		float villageGravity = GetBestValue(touchMode? VILLAGE_BEST_GRAVITY_PARAM : VILLAGE_BEST_GRAVITY_PARAM_PADDLE);
		
		Debug.Log(mode + "[SetupAchievements] villageScore -> " + villageScore);
		Debug.Log(mode + "[SetupAchievements] villageGravity -> " + villageGravity);
		
		
		float forrestScore = GetBestValue(touchMode? FORREST_BEST_SCORE_PARAM : FORREST_BEST_SCORE_PARAM_PADDLE);
		float forrestGravity = GetBestValue(touchMode? FORREST_BEST_GRAVITY_PARAM : FORREST_BEST_GRAVITY_PARAM_PADDLE);
		
		Debug.Log(mode + "[SetupAchievements] forrestScore -> " + forrestScore);
		Debug.Log(mode + "[SetupAchievements] forrestGravity -> " + forrestGravity);
		
		
		float volcanoScore = GetBestValue(touchMode? VOLCANO_BEST_SCORE_PARAM : VOLCANO_BEST_SCORE_PARAM_PADDLE);
		float volcanoGravity = GetBestValue(touchMode? VOLCANO_BEST_GRAVITY_PARAM : VOLCANO_BEST_GRAVITY_PARAM_PADDLE);
		
		Debug.Log(mode + "[SetupAchievements] volcanoScore -> " + volcanoScore);
		Debug.Log(mode + "[SetupAchievements] volcanoGravity -> " + volcanoGravity);
	}
	
	public static float GetBestValue(string episodeNameParam) {
		// A missing key reads as -1 and is then stored as 0, so callers get 0 for a key never
		// written; a saved -1 would be reset the same way.
		float value = PlayerPrefs.GetFloat(episodeNameParam, DEFAULT_FLOAT_PARAM_NO_VALUE);
		
		if (value == DEFAULT_FLOAT_PARAM_NO_VALUE) {
			SaveFloatValue(episodeNameParam, 0, false);
			value = 0;
		}
		
		return value;
	}
	
	public static void SaveFloatValue(string episodeNameParam, float floatValue, bool best) {
		if (best) {
			// In best mode the value is written only if it is strictly greater than the stored
			// one: with 120 stored, 150 is saved and 120 is not. A missing key counts as 0, so
			// values of 0 or less are never recorded as best.
			float oldBestValue = GetBestValue(episodeNameParam);
			
			if (floatValue > oldBestValue) {
				PlayerPrefs.SetFloat(episodeNameParam, floatValue);
				PlayerPrefs.Save();
				Debug.Log("[SaveFloatValue] " + episodeNameParam + " BEST SAVED -> " + floatValue);
			}
		}
		else {
			// Non-best mode overwrites unconditionally, even with a lower value.
			PlayerPrefs.SetFloat(episodeNameParam, floatValue);
			PlayerPrefs.Save();
			Debug.Log("[SaveFloatValue] " + episodeNameParam + " NO-BEST SAVED -> " + floatValue);
		}
	}
	
	/**
	 * AD REMOVER
	 */
	public static void DisableAds() {
		PlayerPrefs.SetInt("ad_enabled", 0);
		PlayerPrefs.Save();
	}
	
	public static bool GetAdEnabled() {
		// -100 marks a missing key, which is seeded with 1, so ads are on until DisableAds stores
		// 0; any stored value other than 1 reads as disabled.
		int paramValue = PlayerPrefs.GetInt("ad_enabled", -100);
		
		if (paramValue == -100) {
			PlayerPrefs.SetInt("ad_enabled", 1);
			PlayerPrefs.Save();
		}
		
		bool adEnabled = PlayerPrefs.GetInt("ad_enabled", 1) == 1 ? true : false;	
		
		Debug.Log("AdEnabled -> " + adEnabled);
		return adEnabled;
	}
	
	/**
	 * RATE MENU
	 */
	private static void SetRateAppear(bool setZero) {
		if (setZero) {
			PlayerPrefs.SetInt("rate_appear", 0);
			PlayerPrefs.Save();
		}
		else {
			int rateAppear = PlayerPrefs.GetInt("rate_appear", 0);
			rateAppear = rateAppear + 1;
			PlayerPrefs.SetInt("rate_appear", rateAppear);
			PlayerPrefs.Save();
		}
	}
	
	public static bool ShowRateMenu() {
		// If app is rated don't need to be show it again.
		if (isRated()) return false;
		
		bool show = false;
		
		int rateAppear = PlayerPrefs.GetInt("rate_appear", 0);
		
		// rate_appear is compared with the float 5: a count of 5 returns true and resets to 0, and
		// anything else increments. Starting from 0, calls one to five raise it to 5 and return
		// false, and the sixth returns true, so the prompt comes every sixth call until SetRated
		// is stored.
		if (rateAppear == SHOW_RATE_TIME) {
			show = true;
			SetRateAppear(true/*set zero*/);
		}
		else {
			SetRateAppear(false);
			show = false;
		}
		
		return show;
	}
	
	public static void SetRated() {
		PlayerPrefs.SetInt("app_rated", 1);
		PlayerPrefs.Save();
	}
	
	private static bool isRated() {
		// Only a stored 1 counts as rated.
		int param = PlayerPrefs.GetInt("app_rated", 0);
		return param == 1;
	}
	
	/**
	 * LANTERN TUTORIAL
	 */
	public static bool ShowLanternTutorial() {
		int shown = PlayerPrefs.GetInt("lantern_tutorial_shown", 0);
		// The int count is compared with 2f, so the tutorial is offered while fewer than two
		// LanternTutorialShown calls have been recorded.
		return shown < MAX_SHOW_LANTERN_TUTORIAL_COUNT;
	}
	
	public static void LanternTutorialShown() {
		int shown = PlayerPrefs.GetInt("lantern_tutorial_shown", 0);
		
		shown = shown + 1;
		
		PlayerPrefs.SetInt("lantern_tutorial_shown", shown);
		PlayerPrefs.Save();
	}
}
