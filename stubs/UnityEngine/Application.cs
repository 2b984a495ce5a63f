// Stand-in for the Unity engine's application, saved preferences, input and log: scene loads are
// recorded and clear the world for the host to build the next scene; preferences live in memory;
// the host sets the mouse and presses keys through Engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public static class Application {
		/// <summary>
		/// The scenes in build order, as the build settings would list them.
		/// </summary>
		public static readonly List<string> scenesInBuild = new List<string> { "Main Menu", "LevelSelection", "CheckUpScene", "SurgeryScene", "TeethScene", "MakeUpScene" };
		public static readonly List<string> openedURLs = new List<string> ();
		public static bool quitRequested;

		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel (string name) => Load (scenesInBuild.IndexOf (name), name);

		public static void LoadLevel (int index) => Load (index, index >= 0 && index < scenesInBuild.Count ? scenesInBuild[index] : null);

		public static void OpenURL (string url) {
			openedURLs.Add (url);
			Console.WriteLine ("OpenURL " + url);
		}

		public static void Quit () {
			quitRequested = true;
			Console.WriteLine ("Quit");
		}

		/// <summary>
		/// Destroys every object not kept by DontDestroyOnLoad; the host then builds the scene.
		/// </summary>
		static void Load (int index, string name) {
			loadedLevel = index;
			loadedLevelName = name;
			Console.WriteLine ("LoadLevel " + index + " \"" + name + "\"");
			foreach (GameObject go in GameObject.all.Where (go => go.transform.parent == null && !go.kept).ToList ())
				go.DestroyTree ();
		}
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) => ints.TryGetValue (key, out int value) ? value : 0;

		public static void SetInt (string key, int value) {
			ints[key] = value;
		}

		public static void DeleteAll () {
			ints.Clear ();
		}
	}

	public enum KeyCode {
		None = 0,
		Escape = 27
	}

	public static class Input {
		internal static HashSet<KeyCode> pending = new HashSet<KeyCode> ();
		static HashSet<KeyCode> down = new HashSet<KeyCode> ();

		public static Vector3 mousePosition { get; set; }

		public static bool GetKeyDown (KeyCode key) => down.Contains (key);

		internal static void NextFrame () {
			down = pending;
			pending = new HashSet<KeyCode> ();
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}
}

namespace UnityEngine.SceneManagement {
	// Named only by a using line in LevelSelection.
	internal static class Placeholder {
	}
}

namespace UnityEngine.UI {
	// Named only by a using line in MakeUpScene.
	internal static class Placeholder {
	}
}
