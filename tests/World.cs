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
	protected World () {
		Engine.Reset ();
		PlayerPrefs.DeleteAll ();
		typeof (GameManager).GetField ("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
		MusicControllar.Instance = null;
		AdsCalling.Instance.interstitials = AdsCalling.Instance.crossPromotions = 0;
		Application.openedURLs.Clear ();
		Application.quitRequested = AudioListener.pause = false;
	}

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

	protected static GameManager Game => GameManager.Instance;
}
