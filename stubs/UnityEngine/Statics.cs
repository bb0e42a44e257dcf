// Stand-in for the Unity engine's static services: Time, Input (set by the host for one frame), Screen,
// Application, PlayerPrefs (kept in a file), Debug (printed) and Physics (gravity and Raycast).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)Engine.clock; } }
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysHeldLastFrame = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) { return heldKeys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return heldKeys.Contains(key) && !keysHeldLastFrame.Contains(key); }

		// Android simulates the mouse with touches: Fire1 goes down as a touch begins and up as it ends
		public static bool GetButtonDown(string buttonName) { return touches.Any(t => t.phase == TouchPhase.Began); }
		public static bool GetButtonUp(string buttonName) { return touches.Any(t => t.phase == TouchPhase.Ended); }

		internal static void EndFrame()
		{
			touches = new Touch[0];
			keysHeldLastFrame.Clear();
			keysHeldLastFrame.UnionWith(heldKeys);
			heldKeys.Clear();
		}
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static int sleepTimeout;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Application
	{
		/// <summary>
		/// Fixed to Android in this stub, unlike Unity, which reports the platform actually
		/// running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string loadedLevelName { get; internal set; }

		// done at the end of the frame; the last request wins
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void LoadLevel(int index) { Engine.pendingLevel = Engine.levels[index]; }

		/// <summary>
		/// Only prints the URL, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }
		public static void Quit() { Engine.quit = true; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string file;

		// host: keeps the prefs in that file (null: in memory only), reading what an earlier run saved there
		public static void Open(string path)
		{
			file = path;
			prefs.Clear();
			if (!File.Exists(path)) return;
			foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t')))
				prefs[p[1]] = p[0] == "int" ? (object)int.Parse(p[2]) : float.Parse(p[2], CultureInfo.InvariantCulture);
		}

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }

		public static void Save()
		{
			if (file != null)
				File.WriteAllLines(file, prefs.Select(p => (p.Value is int ? "int" : "float") + "\t" + p.Key + "\t"
					+ Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		// the active collider under the ray's x/y that is nearest the camera
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit
			{
				collider = Engine.Active<BoxCollider>().Where(c => Engine.Overlaps(c, ray.origin, Vector3.zero))
					.OrderBy(c => c.transform.position.z).FirstOrDefault()
			};
			return hitInfo.collider != null;
		}
	}
}
