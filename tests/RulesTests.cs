/*
 * Checks PersistentManager's saved rules without loading a scene: episode locks per mode, best
 * values, the rating counter, the lantern hint count, and music and sound settings. xUnit creates
 * a fresh instance for each test, so the constructor boots and clears PlayerPrefs before every
 * test.
 */
using UnityEngine;
using Xunit;

// PersistentManager's saved settings and progress, with no scene
public class RulesTests
{
	public RulesTests()
	{
		Game.Boot();
		PlayerPrefs.DeleteAll();
	}

	[Fact]
	public void EpisodeLocksAreKeptPerMode()
	{
		PersistentManager.SetupEpisodeLocks(true);
		// After both lock sets are set up, only village starts open, in each mode.
		PersistentManager.SetupEpisodeLocks(false);
		Assert.True(PersistentManager.VILLAGE_UNLOCKED && PersistentManager.VILLAGE_UNLOCKED_PADDLE);
		Assert.False(PersistentManager.FORREST_UNLOCKED || PersistentManager.VOLCANO_UNLOCKED_PADDLE);

		PersistentManager.UnlockEpisode(PersistentManager.FORREST_LOCK_PARAM_PADDLE);
		Assert.True(PersistentManager.FORREST_UNLOCKED_PADDLE);
		Assert.False(PersistentManager.FORREST_UNLOCKED);

		// Clearing the in-memory flag and setting up again reloads it from prefs, so the saved
		// paddle unlock wins. The touch-mode lock stays 0.
		PersistentManager.FORREST_UNLOCKED_PADDLE = false;
		PersistentManager.SetupEpisodeLocks(false);
		Assert.True(PersistentManager.FORREST_UNLOCKED_PADDLE);
		Assert.Equal(0, PersistentManager.GetEpisodeLock(PersistentManager.FORREST_LOCK_PARAM));
	}

	[Fact]
	public void OnlyAHigherBestIsKept()
	{
		string key = PersistentManager.VOLCANO_BEST_SCORE_PARAM;
		Assert.Equal(0, PersistentManager.GetBestValue(key));
		PersistentManager.SaveFloatValue(key, 120, true);
		// A lower value does not replace 120.
		PersistentManager.SaveFloatValue(key, 80, true);
		Assert.Equal(120, PersistentManager.GetBestValue(key));
		Assert.Equal(0, PersistentManager.GetBestValue(PersistentManager.VOLCANO_BEST_SCORE_PARAM_PADDLE));
	}

	[Fact]
	public void RatingMenuComesEverySixthTimeUntilRated()
	{
		for (int round = 0; round < 2; round++)
		{
			// The menu is due on every sixth call, twice in a row, and never again once rated,
			// even over 12 calls.
			for (int i = 0; i < 5; i++) Assert.False(PersistentManager.ShowRateMenu());
			Assert.True(PersistentManager.ShowRateMenu());
		}
		PersistentManager.SetRated();
		for (int i = 0; i < 12; i++) Assert.False(PersistentManager.ShowRateMenu());
	}

	[Fact]
	public void LanternHintIsShownTwice()
	{
		Assert.True(PersistentManager.ShowLanternTutorial());
		PersistentManager.LanternTutorialShown();
		Assert.True(PersistentManager.ShowLanternTutorial());
		PersistentManager.LanternTutorialShown();
		Assert.False(PersistentManager.ShowLanternTutorial());
	}

	[Fact]
	public void MusicAndSoundDefaultOnAndKeepTheirSetting()
	{
		PersistentManager.SetupMusicAndSound();
		Assert.True(PersistentManager.MUSIC_ENABLED && PersistentManager.SOUND_ENABLED);
		Assert.Equal(1, PersistentManager.GetMusic());

		PersistentManager.SaveMusic(0);
		PersistentManager.SaveSound(0);
		// The flags are forced true in memory, so a false result can only come from the saved
		// zeros.
		PersistentManager.MUSIC_ENABLED = PersistentManager.SOUND_ENABLED = true;
		PersistentManager.SetupMusicAndSound();
		Assert.False(PersistentManager.MUSIC_ENABLED || PersistentManager.SOUND_ENABLED);
	}
}
