/*
 * Exercises the splash, main menu, options, mode selection, episode selection and tutorial scenes.
 * Each test starts from Game.Boot and drives the scene with Game.Run steps such as presses, back
 * and waits. Checks read the loaded level name, objects found by name, the camera's x and the text
 * gathered in Game.output. Several tests record the output length first and search only the text
 * after that mark, so earlier lines cannot satisfy them.
 */
using UnityEngine;
using Xunit;

// jobs 1-6: splash, main menu, options, mode selection, episode selection, tutorial
public class MenuTests
{
	/// <summary>
	/// Screens sit side by side along x, so the camera's x tells which one is showing: 0 is the
	/// main menu, 800 options and -800 about, and later tests reach 1600 and 2400.
	/// </summary>
	static float CameraX()
	{
		return GameObject.Find("main_camera").transform.position.x;
	}

	[Fact]
	public void SplashShowsBothLogosThenTheMenuWithTheTheme()
	{
		Game.Boot();
		// By 2 s the first logo is up and by 4.5 s the second. By 6 s the main menu has loaded
		// with the theme looping.
		Game.Run("wait 2");
		Assert.NotNull(GameObject.Find("company_logo(Clone)"));
		Game.Run("wait 2.5");
		Assert.NotNull(GameObject.Find("game_logo(Clone)"));
		Assert.Equal("splash", Application.loadedLevelName);
		Game.Run("wait 1.5");
		Assert.Equal("main_menu_hd", Application.loadedLevelName);
		Assert.True(Game.Printed("sound: play game_theme (loop)"));

		// the splash again keeps the one music manager and its theme
		Application.LoadLevel("splash");
		Game.Run("wait 0.1");
		Assert.Single(Object.FindObjectsOfType(typeof(MusicManager)));
		// Splitting on the phrase gives one more piece than it has matches, so a length of 2 means
		// the theme played once despite reloading the splash.
		Assert.Equal(2, Game.output.ToString().Split("sound: play game_theme").Length);
	}

	[Fact]
	public void SplashKeepsTheThemeQuietWhenMusicIsOff()
	{
		Game.Boot();
		// Music is saved as off before the splash starts, so the same 6 s run must reach the menu
		// without the theme.
		PersistentManager.SaveMusic(0);
		Engine.Start("splash");
		Game.Run("wait 6");
		Assert.Equal("main_menu_hd", Application.loadedLevelName);
		Assert.False(Game.Printed("sound: play game_theme"));
	}

	[Fact]
	public void MainMenuLanternsMoveToTheirScreensAndBack()
	{
		Game.Boot("main_menu");
		Assert.InRange(GameObject.Find("about_button").transform.localPosition.y, 630, 650);
		Game.Run("press option_button", "wait 1.6");
		Assert.Equal(800, CameraX());
		Game.Run("press btn_options_back", "wait 1.1");
		Assert.Equal(0, CameraX());
		Game.Run("press about_button", "wait 1.6");
		Assert.Equal(-800, CameraX());
		Game.Run("back", "wait 1.1");
		Assert.Equal(0, CameraX());
		Game.Run("press option_button", "wait 1.6");
		int mark = Game.output.ToString().Length;
		// Back is held rather than tapped. The slice after mark must contain exactly one "GoBack
		// !!", so holding returns one screen only and does not quit.
		Game.HoldBack(5);
		Game.Run("wait 1.1");
		Assert.Equal(0, CameraX());
		Assert.Equal(2, Game.output.ToString().Substring(mark).Split("GoBack !!").Length);
		Assert.False(Engine.quit);
		Game.Run("press play_button", "wait 0.6");
		Assert.Equal("mode_selection_hd", Application.loadedLevelName);
		// From mode selection, btn_back returns to the main menu, where back quits.
		Game.Run("press btn_back", "back");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void OptionsSwitchMusicAndSoundAndSaveThem()
	{
		Game.Boot("main_menu");
		Game.Run("press btn_music_on", "press btn_sound_on");
		Assert.Null(GameObject.Find("btn_music_on"));
		Assert.NotNull(GameObject.Find("btn_sound_off"));
		Assert.Equal(0, PersistentManager.GetMusic());
		Assert.Equal(0, PersistentManager.GetSound());
		Assert.True(Game.Printed("sound: pause game_theme"));
		int paused = Game.output.ToString().Length;
		// With music off, a resume request must not start the theme again.
		MusicManager.GetInstance().ResumeMusic();
		Assert.DoesNotContain("sound: play", Game.output.ToString().Substring(paused));
		Game.Run("press play_button", "wait 0.6");
		Assert.False(Game.Printed("sound: whip"));

		Game.Run("press btn_back", "wait 0.1");
		int mark = Game.output.ToString().Length;
		// Turning both back on resumes the theme and lets the exit press play its whip sound.
		Game.Run("press btn_music_off", "press btn_sound_off", "press btn_exit");
		Assert.Equal(1, PersistentManager.GetMusic());
		string after = Game.output.ToString().Substring(mark);
		Assert.Contains("sound: play game_theme (loop)", after);
		Assert.Contains("sound: whip", after);
	}

	[Fact]
	public void ModeSelectionPicksTheModeOfTheEpisodes()
	{
		Game.Boot("mode_selection");
		Game.Run("press pad_mode", "wait 0.1");
		Assert.Equal(GameModeManager.GameMode.PAD_MODE, GameModeManager.GAME_MODE);
		Assert.Equal("episode_selection_hd", Application.loadedLevelName);
		Assert.Equal("PADDLE MODE", Game.Shown("volcano_game_mode"));
		Game.Run("press btn_back", "wait 0.1", "press play_button", "wait 0.6", "press touch_mode", "wait 0.1");
		Assert.Equal("TOUCH MODE", Game.Shown("village_game_mode"));
	}

	[Fact]
	public void EpisodeSelectionShowsLocksAndLoadsTheFocusedOpenEpisode()
	{
		Game.Boot();
		// Forrest is opened and given a best before the scene loads. Its lock is therefore gone
		// and its score shows, while the locked volcano shows no score.
		PersistentManager.UnlockEpisode(PersistentManager.FORREST_LOCK_PARAM);
		PersistentManager.SaveFloatValue(PersistentManager.FORREST_BEST_SCORE_PARAM, 640, true);
		Application.LoadLevel("episode_selection_hd");
		Game.Run("wait 0.1");
		Assert.Null(GameObject.Find("forrest_lock"));
		Assert.Equal("640", Game.Shown("forrest_best_score_value"));
		Assert.NotNull(GameObject.Find("volcano_lock"));
		Assert.Null(GameObject.Find("volcano_best_score_value"));

		// Each right arrow moves the camera 800, so two reach volcano at 1600. Pressing its locked
		// lantern leaves the scene unchanged.
		Game.Run("press village_right_arrow", "wait 1.1", "press forrest_right_arrow", "wait 1.1");
		Assert.Equal(1600, CameraX());
		Game.Run("press volcano_lantern", "wait 0.1");
		Assert.Equal("episode_selection_hd", Application.loadedLevelName);
		Game.Run("press volcano_left_arrow", "wait 1.1", "press forrest_lantern", "wait 0.1");
		Assert.Equal("forrest_game_hd", Application.loadedLevelName);

		Game.Boot("episode_selection");
		Game.Run("press btn_tutorial", "wait 0.1");
		Assert.Equal("tutorial_hd", Application.loadedLevelName);
	}

	[Fact]
	public void TutorialPagesThroughTheModesScreen()
	{
		Game.Boot("tutorial", GameModeManager.GameMode.PAD_MODE);
		Game.Run("wait 0.1");
		Assert.Null(GameObject.Find("tutorial_screen_htp"));
		Assert.NotNull(GameObject.Find("tutorial_screen_htp_paddle"));
		// Three next presses at 800 each reach 2400, the last page, where the next button is gone.
		Game.Run("press next_button", "wait 1.1", "press next_button", "wait 1.1", "press next_button", "wait 1.1");
		Assert.Equal(2400, CameraX());
		Assert.Null(GameObject.Find("next_button"));
		Game.Run("press btn_play", "wait 0.1");
		Assert.Equal("village_game_hd", Application.loadedLevelName);

		Game.Boot("tutorial");
		Game.Run("press btn_back", "wait 0.1");
		Assert.Equal("episode_selection_hd", Application.loadedLevelName);
		Game.Boot("tutorial");
		// Holding back on the tutorial leads to episode selection instead of quitting.
		Game.HoldBack(5);
		Assert.Equal("episode_selection_hd", Application.loadedLevelName);
		Assert.False(Engine.quit);
	}
}
