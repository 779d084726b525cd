// Stand-in for the iTween tweening library: MoveTo (along a path) and ScaleTo, timed or at a
// speed, after a delay, with linear/quad easing; on arrival the component removes itself and calls
// "oncomplete" by name on "oncompletetarget" (never synchronously inside MoveTo/ScaleTo).
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeOutQuad }

	bool isMove;				// MoveTo (position) or ScaleTo (localScale)
	Hashtable args;
	Vector3[] points;			// from the start value through every goal point
	float length;				// of the polyline through points
	float duration;
	float elapsed;
	bool started;

	public static Hashtable Hash(params object[] keysAndValues)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < keysAndValues.Length; i += 2)
			h[keysAndValues[i]] = keysAndValues[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, true);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, false);
	}

	static void Launch(GameObject target, Hashtable args, bool isMove)
	{
		// A new tween of the same kind replaces a running one on that object.
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.isMove == isMove)
				Destroy(old);
		iTween t = target.AddComponent<iTween>();
		t.isMove = isMove;
		t.args = args;
	}

	float Arg(string key, float def)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : def;
	}

	void Begin()
	{
		started = true;
		Vector3 from = isMove ? transform.position : transform.localScale;
		Vector3[] goals = isMove ? (Vector3[])args["path"] : new Vector3[] { (Vector3)args["scale"] };
		points = new Vector3[goals.Length + 1];
		points[0] = from;
		goals.CopyTo(points, 1);
		length = 0f;
		for (int i = 1; i < points.Length; i++)
			length += (points[i] - points[i - 1]).magnitude;
		duration = args.ContainsKey("speed") ? length / Arg("speed", 1f) : Arg("time", 1f);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (!started) {
			float delay = Arg("delay", 0f);
			if (elapsed < delay)
				return;
			elapsed -= delay;
			Begin();
		}
		float p = duration <= 0f ? 1f : Mathf.Min(1f, elapsed / duration);
		Apply(PointAt(Ease(p)));
		if (p >= 1f) {
			Destroy(this);
			Complete();
		}
	}

	float Ease(float p)
	{
		EaseType e = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		if (e == EaseType.easeInQuad)
			return p * p;
		if (e == EaseType.easeOutQuad)
			return -p * (p - 2f);
		return p;
	}

	// The point at fraction f of the polyline's length.
	Vector3 PointAt(float f)
	{
		float left = f * length;
		for (int i = 1; i < points.Length; i++) {
			float seg = (points[i] - points[i - 1]).magnitude;
			if (left <= seg && seg > 0f)
				return points[i - 1] + (points[i] - points[i - 1]) * (left / seg);
			left -= seg;
		}
		return points[points.Length - 1];
	}

	void Apply(Vector3 v)
	{
		if (isMove)
			transform.position = v;
		else
			transform.localScale = v;
	}

	// Calls "oncomplete" on every component of the target that has it, any access level; the callback's own
	// exception reaches the engine's error log.
	void Complete()
	{
		if (!args.ContainsKey("oncomplete"))
			return;
		string method = (string)args["oncomplete"];
		GameObject target = (GameObject)args["oncompletetarget"];
		bool hasParam = args.ContainsKey("oncompleteparams");
		object[] callArgs = hasParam ? new object[] { args["oncompleteparams"] } : new object[0];
		foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>()) {
			MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
				null, hasParam ? new Type[] { args["oncompleteparams"].GetType() } : Type.EmptyTypes, null);
			if (m != null)
				m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, callArgs, null);
		}
	}
}
