// Stand-in for the Unity engine's object model: Object, GameObject, Transform and the components the
// game's scripts use (Unity 4 API: active, SetActiveRecursively, rigidbody, renderer, collider, FindChild).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal readonly int id = ++lastId;
		internal bool destroyed;
		string _name;

		public virtual string name { get { return _name; } set { _name = value; } }

		/// <summary>
		/// Only a GameObject can be copied in this stub: a component fails the cast, unlike Unity,
		/// which clones the component's object and returns the new component.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			return Engine.Instantiate((GameObject)original, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate((GameObject)original, t => { t.position = position; t.rotation = rotation; });
		}

		public static void Destroy(Object obj) { Destroy(obj, 0); }

		public static void Destroy(Object obj, float t)
		{
			if (obj != null) Engine.destroyQueue.Add(new KeyValuePair<Object, double>(obj, Engine.clock + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.persistent = true;
		}

		// the active objects in the scene, or their components of that type
		public static Object[] FindObjectsOfType(Type type)
		{
			IEnumerable<GameObject> live = Engine.objects.Where(go => go.activeInHierarchy);
			return (type == typeof(GameObject) ? live.Cast<Object>() : live.SelectMany(go => go.components).Where(type.IsInstanceOfType)).ToArray();
		}

		// a destroyed object equals null, as in Unity
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, persistent, prefab;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal IEnumerable<GameObject> Subtree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToList())
				foreach (GameObject go in child.gameObject.Subtree()) yield return go;
		}

		public bool active { get { return activeSelf; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value) Engine.Wake(this);
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (GameObject go in Subtree()) go.activeSelf = state;
			if (state) Engine.Wake(this);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = (T)Attach(new T());
			Engine.Awaken(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() where T : class
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			return Subtree().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();
		}

		/// <summary>
		/// Matches the whole name only; Unity also reads a name with slashes as a path down the
		/// hierarchy, which this stub does not.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		/// <summary>
		/// An undefined tag gives null here, like a tag no object carries, unlike Unity, which
		/// throws for a tag not defined in its tag list.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

		// calls the method of that name on each script of the object; no receiver is no error
		public void SendMessage(string methodName)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, methodName);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }

		/// <summary>
		/// Stops a routine by its iterator method's name even though it was started from an
		/// IEnumerator, unlike Unity, where the string form stops only routines started by name.
		/// </summary>
		public void StopCoroutine(string methodName)
		{
			Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		// world position: the parent's position plus the local one
		public Vector3 position
		{
			// Parent rotation and scale take no part, unlike Unity, whose world position runs the
			// local one through the parent's rotation and scale.
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		internal Vector3 lossyScale
		{
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		// keeps the world position
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 world = position;
				SetParent(value);
				position = world;
			}
		}

		internal void SetParent(Transform value)
		{
			if (_parent != null) _parent.children.Remove(this);
			_parent = value;
			if (value != null) value.children.Add(this);
		}

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position = position + (relativeTo == Space.Self ? rotation * translation : translation);
		}

		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			rotation = relativeTo == Space.Self ? rotation * Quaternion.Euler(eulers) : Quaternion.Euler(eulers) * rotation;
		}

		public Transform FindChild(string name)
		{
			return children.FirstOrDefault(c => c.name == name);
		}

		// the children, as Unity's foreach over a transform
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public Vector3 extents { get { return size / 2; } set { size = value * 2; } }
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public float drag;
		public Vector3 velocity;
		internal Vector3 force;

		// ForceMode.Force: added up and applied over the next physics step
		public void AddForce(Vector3 force, ForceMode mode)
		{
			// The mode is ignored, so Impulse, Acceleration and VelocityChange are all applied as
			// Force, unlike Unity.
			this.force = this.force + force;
		}
	}

	public class Collision
	{
		public readonly Collider collider;
		internal Collision(Collider collider) { this.collider = collider; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	// tk2dCamera maps one screen pixel to one world unit from the camera's corner
	public class Camera : Component
	{
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 at = transform.position;
			return new Ray(new Vector3(position.x + at.x, position.y + at.y, at.z), Vector3.forward);
		}
	}

	public class AudioClip : Object
	{
	}

	// There is no sound device: each sound started, paused or stopped is printed.
	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			if (clip == null) return;
			isPlaying = true;
			Console.WriteLine("sound: play " + clip.name + (loop ? " (loop)" : ""));
		}

		/// <summary>
		/// With no clip set, Pause and Stop here throw on clip.name, unlike Unity, where they do
		/// nothing.
		/// </summary>
		public void Pause()
		{
			isPlaying = false;
			Console.WriteLine("sound: pause " + clip.name);
		}

		public void Stop()
		{
			isPlaying = false;
			Console.WriteLine("sound: stop " + clip.name);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Console.WriteLine("sound: " + clip.name + " (volume " + volumeScale + ")");
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
