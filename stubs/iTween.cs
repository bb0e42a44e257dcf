// Stand-in for iTween and its iTweenPath: MoveTo, ScaleTo and RotateTo run as a component on the
// tweened object. Every ease is linear. Keys are case-insensitive; x/y/z not given stay as they are;
// orienttopath turns the object about z, the only axis the game names.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInQuart, easeOutQuart, easeInQuint, easeOutQuint, easeInOutQuint, easeInOutSine, easeInCirc, easeOutCirc, easeOutElastic }
	public enum LoopType { none, pingPong }

	string kind;
	Hashtable args;
	Vector3 from, to;
	Vector3[] path;
	float elapsed;
	bool running, stopped, back;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }

	public static void Stop()
	{
		foreach (GameObject go in Engine.objects.ToList()) Stop(go);
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.components.OfType<iTween>().ToList()) t.Halt();
	}

	// a new tween of a kind replaces the one of that kind running on the object
	static void Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (iTween t in target.components.OfType<iTween>().Where(t => t.kind == kind).ToList()) t.Halt();
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
	}

	void Halt()
	{
		stopped = true;
		Destroy(this);
	}

	float Number(string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	void Update()
	{
		if (stopped) return;
		elapsed += args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"] ? Engine.FrameTime : Time.deltaTime;
		// Only time sets the length; a speed key is ignored, unlike iTween, which derives the time
		// from it.
		float delay = Number("delay", 0), time = Number("time", 1);
		if (elapsed < delay) return;
		if (!running)
		{
			running = true;
			from = kind == "move" ? transform.position : kind == "scale" ? transform.localScale : transform.eulerAngles;
			to = new Vector3(Number("x", from.x), Number("y", from.y), Number("z", from.z));
			if (args.ContainsKey("path")) path = new[] { from }.Concat((Vector3[])args["path"]).ToArray();
		}
		float p = time > 0 ? (elapsed - delay) / time : 1;
		if (p < 1)
		{
			Apply(back ? 1 - p : p);
			return;
		}
		Apply(back ? 0 : 1);
		LoopType loop = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		if (loop == LoopType.pingPong)
		{
			elapsed = delay;
			back = !back;
			return;
		}
		Halt();
		string oncomplete = args["oncomplete"] as string;
		GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
		if (oncomplete != null && receiver != null) receiver.SendMessage(oncomplete);
	}

	void Apply(float p)
	{
		Vector3 v = p >= 1 ? to : Vector3.Lerp(from, to, p);
		if (path != null)
		{
			// The path is run as straight segments, each given an equal share of the time, unlike
			// iTween, which follows a curve through the nodes.
			float s = p * (path.Length - 1);
			int i = Math.Min((int)s, path.Length - 2);
			v = Vector3.Lerp(path[i], path[i + 1], s - i);
			if (args.ContainsKey("orienttopath") && (bool)args["orienttopath"])
				transform.eulerAngles = new Vector3(0, 0, (float)(Math.Atan2(path[i + 1].y - path[i].y, path[i + 1].x - path[i].x) * Mathf.Rad2Deg));
		}
		if (kind == "move") transform.position = v;
		else if (kind == "scale") transform.localScale = v;
		else transform.eulerAngles = v;
	}
}

// a named path of nodes placed in the scene
public class iTweenPath : MonoBehaviour
{
	public string pathName;
	public Vector3[] nodes;

	public static Vector3[] GetPath(string requestedName)
	{
		foreach (iTweenPath p in FindObjectsOfType(typeof(iTweenPath)))
			if (p.pathName == requestedName) return p.nodes;
		return null;
	}
}
