using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the player afresh for a test and drives it with the player's commands.
static class Game
{
	public static StringWriter output;

	// the game's statics as the program starts, before anything runs
	static readonly Dictionary<FieldInfo, object> start = typeof(GameManager).Assembly.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));

	// the game's statics as at start, cleared prefs, the splash woken, then the level loaded and started
	// (with a prefs file: what was saved there, as the player starting again)
	public static void Boot(string level = null, GameModeManager.GameMode mode = GameModeManager.GameMode.TOUCH_MODE, string prefsFile = null, int width = 800, int height = 1280)
	{
		// Puts every settable static back to its value at load, so no test sees what another
		// changed. The assembly attribute above keeps tests from running in parallel while they
		// share these statics.
		foreach (KeyValuePair<FieldInfo, object> field in start) field.Key.SetValue(null, field.Value);
		PlayerPrefs.Open(prefsFile);
		// Fixed seed, so random spawns come in the same order every run. The expected spawn
		// sequences in ItemTests depend on it.
		UnityEngine.Random.seed = 7;
		// A new writer at each boot, so Printed sees only what this boot wrote.
		output = new StringWriter();
		Console.SetOut(output);
		Player.Start(width, height);
		// Set after the statics are restored, because the restore would otherwise put the start
		// mode back.
		GameModeManager.GAME_MODE = mode;
		if (level != null)
		{
			Application.LoadLevel(level);
			// Two frames, so the loaded level's objects are woken and started before the caller
			// goes on.
			Engine.Frame();
			Engine.Frame();
		}
	}

	public static void Run(params string[] commands)
	{
		foreach (string command in commands) Player.Execute(command);
	}

	public static GameObject Ninja()
	{
		return GameObject.FindWithTag("ninja");
	}

	// the ninja still at that point, in a gravity that keeps it about there
	public static void Hold(float x, float y, float gravity = 0)
	{
		Physics.gravity = new Vector3(0, gravity, 0);
		Ninja().rigidbody.velocity = Vector3.zero;
		// The ninja is put at depth 130, the same depth the paddle uses.
		Ninja().transform.position = new Vector3(x, y, 130);
	}

	// the points made, counted up on the HUD or still to come
	public static int Points()
	{
		return Hud().Points + Hud().PointsToAppend;
	}

	public static HudManager Hud()
	{
		return Get<HudManager>("game_hud");
	}

	public static T Get<T>(string name) where T : class
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static string Shown(string name)
	{
		return Get<tk2dTextMesh>(name).shownText;
	}

	// a finger at that point, as the player's touch command
	public static void Touch(float x, float y)
	{
		// Invariant culture keeps the decimal point a dot on any machine's locale.
		Run(string.Format(System.Globalization.CultureInfo.InvariantCulture, "touch {0} {1}", x, y));
	}

	// Android's back key held down over that many frames
	public static void HoldBack(int frames)
	{
		for (int n = 0; n < frames; n++)
		{
			Input.heldKeys.Add(KeyCode.Escape);
			Engine.Frame();
		}
	}

	// runs until the condition holds, at most the seconds given
	public static bool Until(Func<bool> condition, float seconds = 20)
	{
		// At most seconds / FrameTime frames; with a 0.02 s frame, 20 s is 1000 frames. Returns a
		// last check of the condition, so callers can assert it.
		for (int n = 0; n < seconds / Engine.FrameTime && !condition(); n++) Engine.Frame();
		return condition();
	}

	public static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.Equal(expected.x, actual.x, 0.01f);
		Assert.Equal(expected.y, actual.y, 0.01f);
		Assert.Equal(expected.z, actual.z, 0.01f);
	}

	public static bool Printed(string text)
	{
		// Searches the whole output since the last Boot, not only the latest command.
		return output.ToString().Contains(text);
	}
}
