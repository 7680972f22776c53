/*
 * Stands in for the iTween tweening script: only MoveTo, ScaleTo, RotateTo, RotateAdd, Stop and
 * Hash, with the keys and ease types that the game uses. Each tween is an iTween component on
 * the moved object; it waits its delay, animates in Update and removes itself on its target.
 * When a tween starts, it ends any running tween of the same kind on that object.
 */
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType { linear, easeInBack, easeOutBack, easeInOutBounce }

	public enum LoopType { none }

	const float Epsilon = 1e-4f;

	// "move", "scale" or "rotate"; method is "to" or "add".
	public string type;
	public string method;

	Hashtable args;
	Vector3 from, to;
	float time = 1f, delay, elapsed;
	bool isLocal, ignoreTimeScale, running, done;
	// Null: the default ease, an ease-out curve (fast start, slow end).
	EaseType? easeType;

	public static Hashtable Hash (params object[] args) {
		Hashtable table = new Hashtable (StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table [(string)args [i]] = args [i + 1];
		return table;
	}

	public static void MoveTo (GameObject target, Hashtable args) { Launch (target, args, "move", "to"); }
	public static void ScaleTo (GameObject target, Hashtable args) { Launch (target, args, "scale", "to"); }
	public static void RotateTo (GameObject target, Hashtable args) { Launch (target, args, "rotate", "to"); }
	public static void RotateAdd (GameObject target, Hashtable args) { Launch (target, args, "rotate", "add"); }

	// Ends the tweens of the object whose type (e.g. "move") or type and method ("moveto") match.
	public static void Stop (GameObject target, string type) {
		foreach (iTween tween in target.GetComponents<iTween> ()) {
			if ((tween.type + tween.method).StartsWith (type, StringComparison.OrdinalIgnoreCase)) {
				tween.done = true;
				Destroy (tween);
			}
		}
	}

	static void Launch (GameObject target, Hashtable args, string type, string method) {
		iTween tween = target.AddComponent<iTween> ();
		tween.type = type;
		tween.method = method;
		tween.args = new Hashtable (args, StringComparer.OrdinalIgnoreCase);
		tween.time = tween.Number ("time", 1f);
		tween.delay = tween.Number ("delay", 0f);
		tween.isLocal = tween.args ["islocal"] is bool local && local;
		tween.ignoreTimeScale = tween.args ["ignoreTimeScale"] is bool ignore && ignore;
		tween.easeType = tween.args ["easetype"] as EaseType?;
	}

	float Number (string key, float fallback) {
		return args [key] != null ? Convert.ToSingle (args [key]) : fallback;
	}

	void Update () {
		if (done)
			return;
		elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		// Epsilon: summed frame times fall a hair short of round numbers.
		if (elapsed < delay - Epsilon)
			return;
		if (!running)
			Begin ();
		float t = time > Epsilon ? Mathf.Clamp01 ((elapsed - delay) / time) : 1f;
		if (elapsed - delay >= time - Epsilon) {
			Apply (to);
			done = true;
			Destroy (this);
			return;
		}
		float e = Ease (easeType, t);
		if (type == "rotate" && method == "to")
			Apply (new Vector3 (from.x + DeltaAngle (from.x, to.x) * e, from.y + DeltaAngle (from.y, to.y) * e, from.z + DeltaAngle (from.z, to.z) * e));
		else
			Apply (from + (to - from) * e);
	}

	// Reads the start values and the target, then ends the running tweens of the same type.
	void Begin () {
		running = true;
		from = Current ();
		if (type == "move")
			to = Target ("position");
		else if (type == "scale")
			to = Target ("scale");
		else if (method == "to")
			to = Target ("rotation");
		else {
			Vector3 amount = args ["rotation"] is Vector3 rotation ? rotation : Vector3.zero;
			amount = Override (amount);
			to = from + amount;
		}
		if (args ["speed"] != null)
			time = Vector3.Distance (from, to) / Number ("speed", 1f);
		foreach (iTween other in GetComponents<iTween> ()) {
			if (other != this && other.running && !other.done && other.type == type) {
				other.done = true;
				Destroy (other);
			}
		}
	}

	Vector3 Target (string key) {
		return Override (args [key] is Vector3 value ? value : from);
	}

	Vector3 Override (Vector3 value) {
		if (args ["x"] != null) value.x = Number ("x", 0f);
		if (args ["y"] != null) value.y = Number ("y", 0f);
		if (args ["z"] != null) value.z = Number ("z", 0f);
		return value;
	}

	Vector3 Current () {
		if (type == "move")
			return isLocal ? transform.localPosition : transform.position;
		if (type == "scale")
			return transform.localScale;
		return isLocal ? transform.localEulerAngles : transform.eulerAngles;
	}

	void Apply (Vector3 value) {
		if (type == "move") {
			if (isLocal) transform.localPosition = value;
			else transform.position = value;
		} else if (type == "scale") {
			transform.localScale = value;
		} else {
			if (isLocal) transform.localEulerAngles = value;
			else transform.eulerAngles = value;
		}
	}

	// Shortest signed turn from a to b, in degrees (-180..180].
	static float DeltaAngle (float a, float b) {
		float d = (b - a) % 360f;
		if (d > 180f) d -= 360f;
		if (d <= -180f) d += 360f;
		return d;
	}

	static float Ease (EaseType? ease, float t) {
		const float s = 1.70158f;
		switch (ease) {
		case EaseType.linear:
			return t;
		case EaseType.easeInBack:
			return t * t * ((s + 1f) * t - s);
		case EaseType.easeOutBack:
			t -= 1f;
			return t * t * ((s + 1f) * t + s) + 1f;
		case EaseType.easeInOutBounce:
			return t < 0.5f ? (1f - Bounce (1f - 2f * t)) * 0.5f : Bounce (2f * t - 1f) * 0.5f + 0.5f;
		default:
			return 1f - Mathf.Pow (2f, -10f * t);
		}
	}

	static float Bounce (float t) {
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
