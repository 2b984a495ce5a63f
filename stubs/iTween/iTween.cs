// Stand-in for the iTween tween plug-in: a small working replacement written from the calls that
// the scripts make. Each tween moves, scales or rotates its object linearly from where it stands to
// the values given, the axes not named keeping theirs, then sends "oncomplete".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween {
	public enum EaseType {
		linear
	}

	public enum LoopType {
		none,
		pingPong
	}

	internal static readonly List<iTween> tweens = new List<iTween> ();

	readonly GameObject target;
	readonly string kind;
	Vector3 from, to;
	float time, elapsed;
	bool pingPong;
	GameObject completeTarget;
	string complete;

	iTween (GameObject target, string kind) {
		this.target = target;
		this.kind = kind;
	}

	public static Hashtable Hash (params object[] args) {
		var hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args) => Launch (target, "position", args);
	public static void MoveTo (GameObject target, Vector3 position, float time) => MoveTo (target, Hash (position, time));
	public static void ScaleTo (GameObject target, Hashtable args) => Launch (target, "scale", args);
	public static void ScaleTo (GameObject target, Vector3 scale, float time) => ScaleTo (target, Hash (scale, time));
	public static void RotateTo (GameObject target, Hashtable args) => Launch (target, "rotation", args);
	public static void RotateTo (GameObject target, Vector3 rotation, float time) => RotateTo (target, Hash (rotation, time));

	static Hashtable Hash (Vector3 values, float time) => Hash ("x", values.x, "y", values.y, "z", values.z, "time", time);

	/// <summary>
	/// Starts a tween, replacing one of the same kind running on the object; a time of 0 ends it at
	/// once.
	/// </summary>
	static void Launch (GameObject target, string kind, Hashtable args) {
		tweens.RemoveAll (t => t.target == target && t.kind == kind);
		var tween = new iTween (target, kind);
		tween.from = tween.Value;
		tween.to = new Vector3 (Axis (args, "x", tween.from.x), Axis (args, "y", tween.from.y), Axis (args, "z", tween.from.z));
		tween.time = args.ContainsKey ("time") ? Convert.ToSingle (args["time"]) : 1f;
		tween.pingPong = args["looptype"] is LoopType loop && loop == LoopType.pingPong;
		tween.completeTarget = args["oncompletetarget"] as GameObject ?? target;
		tween.complete = args["oncomplete"] as string;
		tweens.Add (tween);
		if (tween.time <= 0)
			tween.Step (0);
	}

	static float Axis (Hashtable args, string key, float current) => args.ContainsKey (key) ? Convert.ToSingle (args[key]) : current;

	/// <summary>
	/// Advances the tweens of active objects; the engine calls it every frame.
	/// </summary>
	internal static void Advance (float deltaTime) {
		tweens.RemoveAll (t => t.target.destroyed);
		foreach (iTween tween in tweens.ToList ())
			if (tweens.Contains (tween) && tween.target.activeInHierarchy)
				tween.Step (deltaTime);
	}

	void Step (float deltaTime) {
		elapsed += deltaTime;
		if (elapsed < time) {
			float part = elapsed / time;
			Value = new Vector3 (from.x + (to.x - from.x) * part, from.y + (to.y - from.y) * part, from.z + (to.z - from.z) * part);
			return;
		}
		Value = to;
		if (pingPong) {
			(from, to) = (to, from);
			elapsed -= time;
			return;
		}
		tweens.Remove (this);
		if (complete != null)
			completeTarget.Send (complete);
	}

	Vector3 Value {
		get => kind == "position" ? target.transform.position : kind == "scale" ? target.transform.localScale : target.transform.eulerAngles;
		set {
			if (kind == "position")
				target.transform.position = value;
			else if (kind == "scale")
				target.transform.localScale = value;
			else
				target.transform.eulerAngles = value;
		}
	}
}
