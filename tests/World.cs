using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine, the tweens, PlayerPrefs and GameManager are static state.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Gives each test an empty world and builds objects as a scene would hold them.
/// </summary>
public abstract class World {
	static readonly Type[] Parts = { typeof (BoxCollider), typeof (tk2dSprite), typeof (AudioSource), typeof (Animator), typeof (MeshRenderer) };

	protected World () {
		Engine.Reset ();
		PlayerPrefs.DeleteAll ();
		typeof (GameManager).GetField ("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
		MusicControllar.Instance = null;
		AdsCalling.Instance.interstitials = AdsCalling.Instance.crossPromotions = 0;
	}

	protected static GameManager Game => GameManager.Instance;

	/// <summary>
	/// An object with the components (types), children (objects) and position (a Vector3) given;
	/// false makes it inactive.
	/// </summary>
	protected static GameObject Obj (string name, params object[] parts) {
		var go = new GameObject (name);
		foreach (object part in parts) {
			if (part is Type type)
				go.AddComponent (type);
			else if (part is GameObject child)
				child.transform.parent = go.transform;
			else if (part is Vector3 position)
				go.transform.position = position;
			else if (part is false)
				go.SetActive (false);
		}
		return go;
	}

	/// <summary>
	/// The script on an object with the usual components, each public GameObject field given an
	/// object of its own, apart from the others, with the components and as many children (and
	/// children's children) as counted.
	/// </summary>
	protected static T Rig<T> (params int[] children) where T : MonoBehaviour {
		T script = Obj (typeof (T).Name, Parts).AddComponent<T> ();
		FieldInfo[] fields = typeof (T).GetFields ();
		for (int i = 0; i < fields.Length; i++)
			if (fields[i].FieldType == typeof (GameObject))
				fields[i].SetValue (script, Tree (fields[i].Name, new Vector3 (20 + 2 * i, 20), children, 0));
		return script;
	}

	static GameObject Tree (string name, Vector3 position, int[] children, int depth) {
		GameObject go = Obj (name, Parts);
		for (int i = 0; depth < children.Length && i < children[depth]; i++)
			Tree (name + i, default, children, depth + 1).transform.parent = go.transform;
		go.transform.position = position;
		return go;
	}

	/// <summary>
	/// Makes the parts children of the tool, at its place, so that they move with it.
	/// </summary>
	protected static void Hold (MonoBehaviour tool, params GameObject[] parts) {
		foreach (GameObject part in parts) {
			part.transform.position = tool.transform.position;
			part.transform.parent = tool.transform;
		}
	}

	protected static void At (GameObject go, float x, float y) {
		go.transform.position = new Vector3 (x, y);
	}

	protected static float Alpha (GameObject go) => go.GetComponent<tk2dSprite> ().color.a;

	protected static void SetAlpha (GameObject go, float alpha) {
		go.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, alpha);
	}

	/// <summary>
	/// Presses the tool, drags it onto the target, holds it there that many seconds, lets go and
	/// runs a second and a half for the tweens.
	/// </summary>
	protected static void Rub (MonoBehaviour tool, GameObject target, float seconds) {
		Engine.Press (tool.gameObject);
		Engine.Drag (target.transform.position, 1);
		Engine.RunFor (seconds);
		Engine.Release ();
		Engine.RunFor (1.5f);
	}
}
