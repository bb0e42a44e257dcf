using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the player afresh for a test and drives it with the player's commands.
static class Game
{
	public static StringWriter output;

	// the game's statics as at start, cleared prefs, the splash woken, then the level loaded and started
	public static void Boot(string level = null, GameModeManager.GameMode mode = GameModeManager.GameMode.TOUCH_MODE)
	{
		foreach (Type t in typeof(GameManager).Assembly.GetTypes()) t.TypeInitializer?.Invoke(null, null);
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.seed = 7;
		output = new StringWriter();
		Console.SetOut(output);
		Player.Start(800, 1280);
		GameModeManager.GAME_MODE = mode;
		if (level != null)
		{
			Application.LoadLevel(level);
			Engine.Frame();
			Engine.Frame();
		}
	}

	public static void Run(params string[] commands)
	{
		foreach (string command in commands) Player.Execute(command);
	}

	public static T Get<T>(string name) where T : class
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static string Shown(string name)
	{
		return Get<tk2dTextMesh>(name).shownText;
	}

	public static bool Printed(string text)
	{
		return output.ToString().Contains(text);
	}
}
