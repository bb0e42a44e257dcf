// The host's part of the engine: sets the screen, starts the game at the splash and runs it frame by
// frame on the commands read from stdin: wait S, touch X Y | touch NAME, press NAME, tilt A, back,
// show [NAME], quit. The prefs are kept in playerprefs.txt in the working folder.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Player
{
	/// <summary>
	/// "--screen" takes the following argument as WIDTHxHEIGHT, split at 'x': "720x1280" gives
	/// width 720 and height 1280. Without the flag the screen is 800x1280.
	/// </summary>
	public static void Main(string[] args)
	{
		int at = Array.IndexOf(args, "--screen");
		string[] size = (at >= 0 ? args[at + 1] : "800x1280").Split('x');
		// The prefs are opened before Start because Engine.Start already builds the splash level
		// and runs Awake on its scripts.
		PlayerPrefs.Open("playerprefs.txt");
		Start(int.Parse(size[0]), int.Parse(size[1]));
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Execute(line);
		if (Engine.quit) Console.WriteLine("the game quit");
	}

	public static void Start(int width, int height)
	{
		Screen.SetResolution(width, height, true);
		// Both hooks must be set before Engine.Start, which builds the splash through sceneBuilder
		// and keeps the level list for loading by index.
		Engine.levels = Scenes.Levels;
		Engine.sceneBuilder = Scenes.Build;
		Engine.Start("splash");
	}

	public static void Execute(string line)
	{
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		string arg = words.Length > 1 ? words[1] : null;
		switch (words[0])
		{
		case "wait":
			// Seconds become whole frames of Engine.FrameTime, so "wait 1" runs 1 / 0.02 = 50
			// frames. It stops early once the game quits.
			for (int n = (int)Math.Round(Number(arg) / Engine.FrameTime); n > 0 && !Engine.quit; n--) Engine.Frame();
			break;
		case "touch":
			// With two numbers after the word, the touch goes to that point. Otherwise arg is a
			// name prefix and the object's position is taken relative to main_camera: an object at
			// (400, 300, 0) with the camera at (0, 0, -10) is touched at (400, 300).
			GameObject target = words.Length > 2 ? null : Named(arg, go => true);
			if (words.Length > 2) Touch(new Vector3(Number(arg), Number(words[2]), 0));
			else if (target == null) Console.WriteLine("no object " + arg);
			else Touch(target.transform.position - GameObject.Find("main_camera").transform.position);
			break;
		case "press":
			GameObject button = Named(arg, go => go.GetComponent<tk2dButton>() != null);
			if (button == null) Console.WriteLine("no button " + arg);
			else
			{
				// One frame follows the press so the game's scripts run on it before the next
				// command is read.
				button.GetComponent<tk2dButton>().Press();
				Engine.Frame();
			}
			break;
		case "tilt":
			// Only the y of the acceleration is set. It stays until another tilt, or until
			// Engine.Start resets it to zero.
			Input.acceleration = new Vector3(0, Number(arg), 0);
			break;
		case "back":
			// held for one frame, let go in the next
			Input.heldKeys.Add(KeyCode.Escape);
			Engine.Frame();
			// The second frame is the one where the key is let go. It is skipped when the first
			// frame quit the game.
			if (!Engine.quit) Engine.Frame();
			break;
		case "show":
			Show(arg);
			break;
		case "quit":
			Engine.quit = true;
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
	}

	static float Number(string text)
	{
		// The invariant culture makes "0.5" parse alike whatever the machine's locale.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	// the first active object whose name starts so
	static GameObject Named(string prefix, Func<GameObject, bool> having)
	{
		// Matches follow the order of FindObjectsOfType. having adds a further test, such as press
		// requiring a tk2dButton. The result is null when nothing matches.
		return GameObject.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().FirstOrDefault(go => go.name.StartsWith(prefix) && having(go));
	}

	// a finger on the screen for one frame
	static void Touch(Vector3 point)
	{
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(point.x, point.y) } };
		// The mouse position is set as well, so scripts reading either input see the same point.
		Input.mousePosition = new Vector3(point.x, point.y, 0);
		Engine.Frame();
	}

	static void Show(string prefix)
	{
		Console.WriteLine("level " + Application.loadedLevelName + ", time " + Time.time.ToString("0.##", CultureInfo.InvariantCulture)
			+ ", time scale " + Time.timeScale + ", gravity " + Text(Physics.gravity));
		Func<GameObject, bool> shown = null;
		// The lambda is declared as null first so it can call itself. An object is shown when no
		// prefix is given, or when its own name or any ancestor's name starts with the prefix.
		shown = go => prefix == null || go.name.StartsWith(prefix) || (go.transform.parent != null && shown(go.transform.parent.gameObject));
		foreach (GameObject go in GameObject.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>())
			if (shown(go) && (go.transform.parent == null || !shown(go.transform.parent.gameObject))) Print(go, "");
	}

	static void Print(GameObject go, string indent)
	{
		// An inactive object is skipped together with its whole subtree.
		if (!go.activeInHierarchy) return;
		tk2dTextMesh mesh = go.GetComponent<tk2dTextMesh>();
		Vector3 scale = go.transform.localScale;
		// Each object gets one line: its name and world position, then its scale only when x or y
		// differs from 1, "hidden" for a disabled renderer, and a text mesh's shown text in
		// quotes.
		Console.WriteLine(indent + go.name + " " + Text(go.transform.position)
			+ (scale.x != 1 || scale.y != 1 ? " scale " + Text(scale) : "")
			+ (go.renderer != null && !go.renderer.enabled ? " hidden" : "")
			+ (mesh != null ? " \"" + mesh.shownText + "\"" : ""));
		foreach (Transform child in go.transform) Print(child.gameObject, indent + "  ");
	}

	static string Text(Vector3 v)
	{
		// "0.##" keeps at most two decimals and drops trailing zeros, so (1.5, 2, -0.333) prints
		// as (1.5, 2, -0.33).
		return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", v.x, v.y, v.z);
	}
}
