// Stand-in for the Unity player loop: the scene's objects, Awake/Start/Update/FixedUpdate and the other
// messages, coroutines, end-of-frame Destroy, level loading, Instantiate and a plain 2D physics step.
// The host (player/) builds each level through sceneBuilder and calls Frame() once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;

		// set by the host: builds the named level's objects; the levels in build order for LoadLevel(int)
		public static Action<string> sceneBuilder;
		public static string[] levels;
		public static bool quit;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static double clock;
		internal static bool loading;
		internal static string pendingLevel;
		static int frame;
		static HashSet<long> contacts = new HashSet<long>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator it;
			public string name;
			public double resumeAt;
			public int frame;
		}

		// forgets every object, then loads the level
		public static void Start(string level)
		{
			foreach (GameObject go in objects.ToList()) DestroyNow(go);
			routines.Clear();
			destroyQueue.Clear();
			contacts.Clear();
			clock = 0;
			frame = 0;
			quit = false;
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			Physics.gravity = new Vector3(0, -9.81f, 0);
			Input.acceleration = Vector3.zero;
			Input.EndFrame();
			pendingLevel = level;
			Load();
		}

		// keeps a built object and its children out of the scene: never found, updated or woken
		public static GameObject MakePrefab(GameObject root)
		{
			foreach (GameObject go in root.Subtree())
			{
				go.prefab = true;
				objects.Remove(go);
			}
			return root;
		}

		public static void Frame()
		{
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			clock += 0.02 * Time.timeScale;

			foreach (MonoBehaviour b in Active<MonoBehaviour>())
			{
				if (!b.started && Live(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			if (Time.timeScale > 0 && Time.fixedDeltaTime > 0)
			{
				foreach (MonoBehaviour b in Active<MonoBehaviour>()) if (b.started && Live(b)) Call(b, "FixedUpdate");
				PhysicsStep(Time.fixedDeltaTime);
			}
			foreach (MonoBehaviour b in Active<MonoBehaviour>()) if (b.started && Live(b)) Call(b, "Update");

			foreach (Routine r in routines.ToList())
			{
				if (!routines.Contains(r)) continue;
				if (!Live(r.owner)) routines.Remove(r);
				else if ((r.resumeAt < 0 ? frame > r.frame : clock >= r.resumeAt - 1e-6) && !Step(r)) routines.Remove(r);
			}

			List<KeyValuePair<Object, double>> due = destroyQueue.Where(d => d.Value <= clock).ToList();
			destroyQueue.RemoveAll(due.Contains);
			foreach (KeyValuePair<Object, double> d in due) DestroyNow(d.Key);

			Input.EndFrame();
			if (pendingLevel != null) Load();
		}

		// the components of that type on the active objects in the scene
		internal static List<T> Active<T>()
		{
			return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToList();
		}

		static bool Live(MonoBehaviour b)
		{
			return !b.destroyed && b.gameObject.activeInHierarchy;
		}

		static void Load()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.Where(go => go.transform.parent == null && !go.persistent).ToList()) DestroyNow(go);
			contacts.Clear();
			Application.loadedLevelName = level;
			loading = true;
			try { sceneBuilder(level); }
			finally { loading = false; }
			foreach (GameObject go in objects.Where(go => go.transform.parent == null).ToList()) Wake(go);
		}

		// Awake, once, for each script of the object and its children that is active and in the scene
		internal static void Wake(GameObject root)
		{
			foreach (GameObject go in root.Subtree().ToList())
				foreach (Component c in go.components.ToList()) Awaken(c);
		}

		internal static void Awaken(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.awoken || loading || b.destroyed || b.gameObject.prefab || !b.gameObject.activeInHierarchy) return;
			b.awoken = true;
			Call(b, "Awake");
		}

		// a message is the method of that name on the most derived class declaring it, of any visibility
		internal static void Call(MonoBehaviour b, string name, params object[] args)
		{
			string key = b.GetType().FullName + "." + name + "/" + args.Length;
			MethodInfo m;
			if (!messages.TryGetValue(key, out m))
			{
				for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
						.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == args.Length);
				}
				messages[key] = m;
			}
			if (m == null) return;
			try { m.Invoke(b, args); }
			catch (TargetInvocationException e) { Report(b, name, e.InnerException); }
		}

		// as Unity's console: the error is printed and the game goes on
		static void Report(MonoBehaviour b, string name, Exception e)
		{
			string at = (e.StackTrace ?? "").Split('\n')[0].Trim();
			Console.WriteLine("exception in " + b.GetType().Name + "." + name + ": " + e.GetType().Name + ": " + e.Message + " " + at);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator it)
		{
			string type = it.GetType().Name;
			Routine r = new Routine { owner = owner, it = it, name = type.Substring(1, Math.Max(0, type.IndexOf('>') - 1)) };
			if (Step(r)) routines.Add(r);
		}

		static bool Step(Routine r)
		{
			try
			{
				if (!r.it.MoveNext()) return false;
			}
			catch (Exception e)
			{
				Report(r.owner, r.name, e);
				return false;
			}
			WaitForSeconds wait = r.it.Current as WaitForSeconds;
			r.resumeAt = wait != null ? clock + wait.seconds : -1;
			r.frame = frame;
			return true;
		}

		internal static GameObject Instantiate(GameObject original, Action<Transform> place)
		{
			GameObject go = Clone(original, null);
			go.name = original.name + "(Clone)";
			if (place != null) place(go.transform);
			Wake(go);
			return go;
		}

		// a copy of the object and its children; each component a new one with the original's field values
		static GameObject Clone(GameObject src, Transform parent)
		{
			GameObject go = new GameObject(src.name) { tag = src.tag };
			go.activeSelf = src.activeSelf;
			go.transform.SetParent(parent);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.rotation = src.transform.rotation;
			foreach (Component c in src.components.Where(c => !(c is Transform)))
			{
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						f.SetValue(copy, f.GetValue(c));
				}
				go.Attach(copy);
			}
			foreach (Transform child in src.transform.children) Clone(child.gameObject, go.transform);
			return go;
		}

		internal static void DestroyNow(Object o)
		{
			GameObject go = o as GameObject;
			Component c = o as Component;
			if (o.destroyed) return;
			if (go != null)
			{
				foreach (GameObject g in go.Subtree().ToList())
				{
					g.destroyed = true;
					foreach (Component gc in g.components) gc.destroyed = true;
					objects.Remove(g);
				}
				go.transform.SetParent(null);
			}
			else if (c != null)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		// The collider's box in the world: x/y only, as the game's layers differ in z.
		static void Box(BoxCollider c, out Vector3 center, out Vector3 half)
		{
			Vector3 scale = c.transform.lossyScale;
			center = c.transform.position + Vector3.Scale(c.center, scale);
			half = new Vector3(Math.Abs(c.size.x * scale.x) / 2, Math.Abs(c.size.y * scale.y) / 2, 0);
		}

		// whether the collider's box meets a box of that half size around the point
		internal static bool Overlaps(BoxCollider c, Vector3 point, Vector3 half)
		{
			Vector3 center, own;
			Box(c, out center, out own);
			return Math.Abs(center.x - point.x) <= own.x + half.x && Math.Abs(center.y - point.y) <= own.y + half.y;
		}

		// gravity and forces move each rigidbody, its drag slowing it; a new overlap of its colliders with another is an enter
		static void PhysicsStep(float dt)
		{
			List<BoxCollider> colliders = Active<BoxCollider>();
			List<Rigidbody> bodies = Active<Rigidbody>();
			List<KeyValuePair<BoxCollider, BoxCollider>> enters = new List<KeyValuePair<BoxCollider, BoxCollider>>();
			HashSet<long> now = new HashSet<long>();
			foreach (Rigidbody rb in bodies)
			{
				rb.velocity = rb.velocity + (Physics.gravity + rb.force / rb.mass) * dt;
				rb.force = Vector3.zero;
				rb.velocity = rb.velocity * Math.Max(0, 1 - rb.drag * dt);
				rb.transform.position = rb.transform.position + rb.velocity * dt;
			}
			foreach (Rigidbody rb in bodies)
			{
				List<GameObject> own = rb.gameObject.Subtree().ToList();
				foreach (BoxCollider a in colliders.Where(c => own.Contains(c.gameObject)))
				{
					Vector3 center, half;
					Box(a, out center, out half);
					foreach (BoxCollider b in colliders.Where(c => !own.Contains(c.gameObject)))
					{
						if (!Overlaps(b, center, half)) continue;
						long key = Math.Min(a.id, b.id) * 100000000L + Math.Max(a.id, b.id);
						if (now.Add(key) && !contacts.Contains(key)) enters.Add(new KeyValuePair<BoxCollider, BoxCollider>(a, b));
					}
				}
			}
			contacts = now;
			foreach (KeyValuePair<BoxCollider, BoxCollider> e in enters)
			{
				bool trigger = e.Key.isTrigger || e.Value.isTrigger;
				Send(e.Key.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)e.Value : new Collision(e.Value));
				Send(e.Value.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)e.Key : new Collision(e.Key));
			}
		}

		static void Send(GameObject go, string name, object arg)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Call(b, name, arg);
		}
	}
}
