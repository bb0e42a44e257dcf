/*
 * Plays the game scenes through the Game helper, checking HUD text, physics values, spawned
 * objects and saved bests and locks. Tests wait for live objects with Game.Until, which takes a
 * condition and sometimes a time limit. They set HUD fields such as Lifes, Points and
 * PointsToAppend directly to reach game over, unlocks or saved scores without long play. The last
 * test points PlayerPrefs at a temporary file across two boots to act as a restart.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// jobs 7-11 and 15: playing in touch mode, game over, pause, rating, unlocking, saved progress
public class PlayTests
{
	[Theory]
	[InlineData("village_game")]
	[InlineData("forrest_game")]
	[InlineData("volcano_game")]
	public void TappedNinjaFliesAwayFromTheTapAndSpikesCostALife(string level)
	{
		Game.Boot(level);
		Game.Run("wait 1");
		Assert.Equal("1", Game.Shown("gravity_level_text"));
		Assert.True(Game.Until(() => Game.Ninja() != null));
		Assert.Equal("G-1", Game.Shown("gravity_level"));
		Assert.Equal("3", Game.Shown("life_value"));

		float gravity = Physics.gravity.y, force = GameContstants.FORCE_VALUE;
		Vector3 at = Game.Ninja().transform.position;
		// A tap 30 units left of the ninja must send it up and right, away from the tap. It must
		// also lower gravity by one and add one force increment.
		Game.Touch(at.x - 30, at.y);
		Game.Run("wait 0.1");
		Vector3 velocity = Game.Ninja().rigidbody.velocity;
		Assert.True(velocity.x > 0 && velocity.y > 0);
		Assert.Equal(gravity - 1, Physics.gravity.y);
		Assert.Equal(force + GameContstants.FORCE_INCREMENT_VALUE, GameContstants.FORCE_VALUE);

		// a second finger begins on the ninja as the first lifts elsewhere
		at = Game.Ninja().transform.position;
		// The ended touch is off the ninja and the began one is on it. The extra drop in gravity
		// shows the began touch counted as a tap, even though it is listed second.
		Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(100, 100) }, new Touch { phase = TouchPhase.Began, position = new Vector2(at.x, at.y) } };
		Input.mousePosition = new Vector3(100, 100, 0);
		Engine.Frame();
		Assert.Equal(gravity - 2, Physics.gravity.y);

		GameObject ninja = Game.Ninja();
		// With the ninja held at (400, 300), the test waits for spikes to take a life and for the
		// old ninja to be marked dead. A different ninja must then appear within 3 s.
		Game.Hold(400, 300, Physics.gravity.y);
		Assert.True(Game.Until(() => Game.Shown("life_value") == "2"));
		Assert.False(ninja.GetComponent<NinjaManager>().Alive);
		Assert.True(Game.Until(() => Game.Ninja() != null && Game.Ninja() != ninja, 3));
		Assert.DoesNotContain("exception", Game.output.ToString());
	}

	[Fact]
	public void OnASmallScreenANewNinjaStaysOnTheScreenUntilItFalls()
	{
		Game.Boot("village_game", width: 480, height: 800);
		Assert.True(Game.Until(() => Game.Ninja() != null));
		GameObject ninja = Game.Ninja();
		// Waits until the ninja starts to fall or is gone. It must still exist and be below y 800,
		// the height of this 480 by 800 screen.
		Assert.True(Game.Until(() => ninja == null || ninja.rigidbody.velocity.y < 0, 3));
		Assert.True(ninja != null && ninja.transform.position.y < 800);
	}

	[Fact]
	public void LeavingTheScreenBringsTheNextNinjaWithoutLosingALife()
	{
		Game.Boot("village_game");
		Assert.True(Game.Until(() => Game.Ninja() != null));
		GameObject first = Game.Ninja();
		// Placed at x 790 moving right at 600 per second, the ninja is near x 910 after 0.2 s and
		// off the 800-wide screen. That exit must neither cost a life nor stop the next spawn.
		first.transform.position = new Vector3(790, 640, 130);
		first.rigidbody.velocity = new Vector3(600, 0, 0);
		Game.Run("wait 0.2");
		Assert.True(first == null);
		Game.Run("wait 0.5");
		Assert.NotNull(Game.Ninja());
		Assert.Equal(3, Game.Hud().Lifes);
	}

	[Fact]
	public void EveryFiftyGravityStepsTheLevelRises()
	{
		Game.Boot("village_game");
		Assert.True(Game.Until(() => Game.Ninja() != null));
		GameManager manager = Game.Get<GameManager>("game_manager");
		// Each call stands for one tap's gravity and force step, followed by a frame so the game
		// can react.
		Action<int> taps = n => { for (int i = 0; i < n; i++) { manager.UpdateGravityAndForce(); Engine.Frame(); } };
		// 39 steps keep level 1. The 40th brings gravity to -500, and after the 3 s wait the HUD
		// shows G-2. Then 50 more steps give G-3.
		taps(39);
		Assert.Equal(1, manager.GravityLevel);
		taps(1);
		Assert.Equal(-500, Physics.gravity.y);
		Game.Run("wait 3");
		Assert.Equal("G-2", Game.Shown("gravity_level"));
		taps(49);
		Assert.Equal(2, manager.GravityLevel);
		taps(1);
		Game.Run("wait 3");
		Assert.Equal("G-3", Game.Shown("gravity_level"));
	}

	[Fact]
	public void CaughtCoinsCountUpOnTheHudAndThreeQuickOnesMakeACombo()
	{
		Game.Boot("village_game");
		Assert.True(Game.Until(() => Game.Ninja() != null && GameObject.FindGameObjectWithTag("attractive") != null));
		Assert.True(Game.Until(() => GameObject.FindObjectsOfType(typeof(CoinController)).Length >= 3, 10));
		CoinController[] coins = GameObject.FindObjectsOfType(typeof(CoinController)).Cast<CoinController>().Take(3).ToArray();
		// The three coins' points are summed before the coins are caught and destroyed, for the
		// final total check.
		int caught = coins.Sum(c => c.CoinPoints);
		// the ninja held still below where coins spawn
		Game.Hold(400, 300);
		foreach (CoinController coin in coins) coin.transform.position = Game.Ninja().transform.position;
		Game.Run("wait 0.1");
		Assert.True(coins.All(c => c == null));
		Assert.NotNull(GameObject.Find("flying_points(Clone)"));
		// the combo shows at the manager's next count, within a second
		Assert.True(Game.Until(() => GameObject.Find("combo_text") != null, 1.1f));
		Assert.Equal("^7GOOD!", Game.Shown("combo_text"));
		Assert.Equal("+30!", Game.Shown("combo_points"));
		Game.Run("wait 2");
		Assert.Equal((caught + 30).ToString(), Game.Shown("points"));
	}

	[Fact]
	public void CombosNeedThreeCatchesWithinAFifthOfASecond()
	{
		Game.Boot("village_game");
		ComboManager combo = Game.Get<ComboManager>("game_manager");
		HudManager hud = Game.Hud();
		// No three of these times lie within 0.2 s of each other, since 1 and 1.1 are the only
		// close pair. So no combo points are added.
		foreach (float t in new[] { 1f, 1.1f, 2f, 2.3f }) combo.AddComboItem(t);
		Game.Run("wait 1.1");
		Assert.Equal(0, hud.PointsToAppend);

		// Six catches 0.1 s apart make a FANTASTIC combo worth 60, which also spawns a coin
		// bloomer.
		for (int i = 0; i < 6; i++) combo.AddComboItem(i * 0.1f);
		Assert.True(Game.Until(() => Shows("^4FANTASTIC!", 60), 1.1f));
		Assert.True(Game.Until(() => GameObject.Find("coin_bloomer(Clone)") != null, 1.1f));

		// The gold bar flag is cleared first so that the nine-catch NINJA MASTER combo, worth 150,
		// can place a gold bar.
		ItemSpawnManager.GOLD_BAR_SPAWNED = false;
		for (int i = 0; i < 9; i++) combo.AddComboItem(i * 0.1f);
		Assert.True(Game.Until(() => Shows("^3NINJA MASTER!", 150), 1.1f));
		Assert.NotNull(GameObject.Find("gold_bar(Clone)"));
	}

	static bool Shows(string comboText, int points)
	{
		return GameObject.FindObjectsOfType(typeof(ComboTextController)).Cast<ComboTextController>().Any(c => c.ComboText == comboText && c.Points == points);
	}

	[Fact]
	public void GameOverCountsUpSavesTheBestsAndReplays()
	{
		Game.Boot();
		// A saved volcano best of 12 is shown as HIGH 12 on game over. It is then replaced by the
		// new score because that score is higher.
		PersistentManager.SaveFloatValue(PersistentManager.VOLCANO_BEST_SCORE_PARAM, 12, true);
		Application.LoadLevel("volcano_game_hd");
		Game.Run("wait 0.1");
		// One life left and 40 points queued lead to game over, so the score is at least 40.
		Game.Hud().Lifes = 1;
		Game.Hud().PointsToAppend = 40;
		Assert.True(Game.Until(() => GameObject.Find("game_over_menu") != null));
		Assert.Null(GameObject.Find("pause"));
		int score = Game.Points();
		Assert.True(score >= 40);
		Game.Run("wait 3.5");
		Assert.Equal("SCORE " + score, Game.Shown("score_value"));
		Assert.Equal("GRAVITY 1", Game.Shown("gravity_value"));
		Assert.Equal("HIGH 12", Game.Shown("high_score_value"));
		Assert.Null(GameObject.Find("high_gravity_value"));
		Assert.Equal(score, PersistentManager.GetBestValue(PersistentManager.VOLCANO_BEST_SCORE_PARAM));
		// Only the touch-mode volcano best changes; the paddle and village bests stay 0.
		Assert.Equal(0, PersistentManager.GetBestValue(PersistentManager.VOLCANO_BEST_SCORE_PARAM_PADDLE));
		Assert.Equal(0, PersistentManager.GetBestValue(PersistentManager.VILLAGE_BEST_SCORE_PARAM));

		Game.Run("press btn_replay", "wait 0.6");
		Assert.Null(GameObject.Find("game_over_menu"));
		Assert.Equal("3", Game.Shown("life_value"));
		Assert.Equal("0", Game.Shown("points"));
		Assert.True(Game.Until(() => Game.Ninja() != null));
	}

	[Fact]
	public void PauseStopsTimeAndTheMenuLeavesSavingPoints()
	{
		Game.Boot("village_game");
		Assert.True(Game.Until(() => Game.Ninja() != null));
		Game.Run("press pause", "wait 0.6");
		Vector3 at = Game.Ninja().transform.position;
		Game.Run("wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(at, Game.Ninja().transform.position);
		Assert.Equal(new Vector3(400, 640, 0), GameObject.Find("pause_menu").transform.position);
		Game.Run("press btn_resume", "wait 0.6");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("pause_menu"));
		Assert.NotEqual(at, Game.Ninja().transform.position);

		// Holding back pauses the game too, with the same menu at the same place.
		Game.HoldBack(10);
		Game.Run("wait 0.4");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new Vector3(400, 640, 0), GameObject.Find("pause_menu").transform.position);
		// Leaving through the pause menu stores the 25 queued points as the village best and
		// restores time scale 1.
		Game.Hud().PointsToAppend = 25;
		Game.Run("press btn_pause_menu", "wait 0.1");
		Assert.Equal("main_menu_hd", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(25, PersistentManager.GetBestValue(PersistentManager.VILLAGE_BEST_SCORE_PARAM));
	}

	[Fact]
	public void RatingMenuOnTheSixthLifeEndGivesTheMegaBonusOrGoesOn()
	{
		foreach (string button in new[] { "btn_rate", "btn_later" })
		{
			Game.Boot("village_game");
			// The rating counter is set to 5 so the next life end is the sixth one and shows the
			// menu.
			PlayerPrefs.SetInt("rate_appear", 5);
			Assert.True(Game.Until(() => GameObject.Find("rating_menu") != null));
			Assert.Null(Game.Ninja());
			int points = Game.Points();
			Game.Run("press " + button, "wait 0.6");
			Assert.Null(GameObject.Find("rating_menu"));
			Assert.NotNull(Game.Ninja());
			bool rated = button == "btn_rate";
			Assert.Equal(rated, Game.Printed("open url: market://details?id=com.example.game"));
			// Rating opens the store page, adds 1000 points with a combo effect and saves
			// app_rated as 1. Later only resumes play.
			Assert.Equal(points + (rated ? 1000 : 0), Game.Points());
			Assert.Equal(rated, GameObject.Find("combo(Clone)") != null);
			Assert.Equal(rated ? 1 : 0, PlayerPrefs.GetInt("app_rated", 0));
		}
	}

	[Fact]
	public void PointsUnlockTheNextEpisodeOfTheModePlayed()
	{
		Game.Boot("village_game");
		// 4999 plus 1 queued point reaches 5000. This unlocks forrest for touch mode only and
		// saves 5000 as the village best.
		Game.Hud().Points = 4999;
		Game.Hud().PointsToAppend = 1;
		Game.Run("wait 0.1");
		Assert.True(PersistentManager.FORREST_UNLOCKED);
		Assert.Equal(1, PersistentManager.GetEpisodeLock(PersistentManager.FORREST_LOCK_PARAM));
		Assert.Equal(0, PersistentManager.GetEpisodeLock(PersistentManager.FORREST_LOCK_PARAM_PADDLE));
		Assert.Equal(5000, PersistentManager.GetBestValue(PersistentManager.VILLAGE_BEST_SCORE_PARAM));
		Assert.NotNull(GameObject.Find("new_episode_unlocked"));
		Assert.Null(GameObject.Find("pause"));
		Game.Run("wait 2");
		Assert.Null(GameObject.Find("new_episode_unlocked"));
		Assert.NotNull(GameObject.Find("pause"));

		Application.LoadLevel("forrest_game_hd");
		Game.Run("wait 0.1");
		// 9999 plus 1 reaches 10000 in forrest, which unlocks volcano by the time episode
		// selection loads.
		Game.Hud().Points = 9999;
		Game.Hud().PointsToAppend = 1;
		Application.LoadLevel("episode_selection_hd");
		Game.Run("wait 0.1");
		Assert.True(PersistentManager.VOLCANO_UNLOCKED);
		Assert.Null(GameObject.Find("forrest_lock"));
		Assert.Null(GameObject.Find("volcano_lock"));
		Assert.Equal("5000", Game.Shown("village_best_score_value"));
	}

	[Fact]
	public void SettingsAndProgressOutliveARestart()
	{
		string file = Path.GetTempFileName();
		try
		{
			// The same prefs file is passed to both boots, so the second boot reads what the first
			// saved, like a restart.
			Game.Boot("main_menu", prefsFile: file);
			Game.Run("press btn_music_on", "press btn_sound_on");
			PersistentManager.UnlockEpisode(PersistentManager.FORREST_LOCK_PARAM);
			PersistentManager.SaveFloatValue(PersistentManager.FORREST_BEST_GRAVITY_PARAM, 3, true);
			PersistentManager.SetRated();
			PersistentManager.LanternTutorialShown();

			Game.Boot("episode_selection", prefsFile: file);
			Assert.False(PersistentManager.MUSIC_ENABLED || PersistentManager.SOUND_ENABLED);
			Assert.True(PersistentManager.FORREST_UNLOCKED);
			Assert.False(PersistentManager.VOLCANO_UNLOCKED);
			Assert.Equal("3", Game.Shown("forrest_gravity_level_value"));
			Assert.False(PersistentManager.ShowRateMenu());
			// One more call after the restart makes two in total, so the hint is no longer due;
			// this shows the first call's count was saved.
			PersistentManager.LanternTutorialShown();
			Assert.False(PersistentManager.ShowLanternTutorial());
			Assert.False(Game.Printed("sound: play game_theme"));
		}
		finally
		{
			// PlayerPrefs is detached from the file before the file is deleted.
			PlayerPrefs.Open(null);
			File.Delete(file);
		}
	}
}
