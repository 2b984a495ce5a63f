/*
 * Main walks one play-through in four steps, each in the same way: a Build method creates the
 * objects and attaches the scripts, Engine.Frame runs their Start, SendMessage stands in for a
 * button click, and Engine.RunFor, Press, Drag and Release advance time and the mouse. All state
 * lives in the engine's static world. A click that calls Application.LoadLevel destroys every root
 * object not kept, so each step builds its scene again after the previous step's load. Results are
 * printed, not checked.
 */
using System;
using UnityEngine;

/// <summary>
/// Does the engine's part of starting the game: builds the objects each scene would hold, attaches
/// the real scripts and drives them, from the main menu through the check-up's first step and back
/// to the level map.
/// </summary>
public static class Example {

	public static void Main () {
		Step ("1. Main menu");
		MainMenu menu = BuildMenu ();
		// Start runs here, after BuildMenu has set the fields it reads, so the clicks must come
		// after this frame.
		Engine.Frame ();
		menu.gameObject.SendMessage ("onSoundClick");
		menu.gameObject.SendMessage ("onPlayClick");
		// The tests expect the scene change between 1.4 and 1.5 seconds after the play click.
		Engine.RunFor (1.5f);
		Console.WriteLine ("isMute: " + GameManager.Instance.isMute + ", showing: " + (menu.SoundOffButton.activeSelf ? menu.SoundOffButton.name : menu.SoundOnButton.name));
		Console.WriteLine ("scene: " + Application.loadedLevelName + ", GameLevel: " + PlayerPrefs.GetInt ("GameLevel"));

		Step ("2. Level map");
		LevelSelection map = BuildMap ();
		// Counted before the map's first frame, so the comparison below shows whether that frame
		// asked for an ad.
		int shown = AdsCalling.Instance.interstitials;
		Engine.Frame ();
		PrintUnlocked (map);
		Console.WriteLine ("interstitial shown: " + (AdsCalling.Instance.interstitials > shown));
		map.gameObject.SendMessage ("onLevel1Click");

		Step ("3. Check-up, first step: the shirt");
		CheckUp checkUp = BuildCheckUp (out GameObject shirt, out GameObject pointer, out GameObject cap);
		Engine.Frame ();
		// Press puts the mouse at the shirt's (0, -4.2) and sends OnMouseDown only while the shirt
		// is active with an enabled BoxCollider.
		Engine.Press (shirt);
		// Thirty frames, half a second at 60 per second, carry the mouse to the pointer at (0,
		// 0.5), about 0.157 up per frame, each frame sending OnMouseDrag to the shirt.
		Engine.Drag (pointer.transform.position, 30);
		Engine.Release ();
		Engine.RunFor (1f);
		Console.WriteLine ("cap now at " + cap.transform.position);
		checkUp.gameObject.SendMessage ("onNextClick");

		Step ("4. Level map again");
		map = BuildMap ();
		Engine.Frame ();
		PrintUnlocked (map);
		// Level 2's button is child 1, which BuildMap places at (-3.75, 1).
		Console.WriteLine ("glow at " + map.Glow.transform.position + ", level 2's button at " + map.Buttons.transform.GetChild (1).position);
	}

	static void Step (string title) {
		Console.WriteLine ();
		Console.WriteLine ("== " + title);
	}

	static GameObject Make (string name, bool active = true, GameObject parent = null) {
		var go = new GameObject (name);
		go.SetActive (active);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	static MainMenu BuildMenu () {
		GameObject music = Make ("Music");
		music.AddComponent<AudioSource> ();
		music.AddComponent<MusicControllar> ();
		// Awake runs inside AddComponent, before the fields below are set, so only Start sees
		// them.
		MainMenu menu = Make ("Main Menu").AddComponent<MainMenu> ();
		menu.StarParticle = Make ("Sparkle", false);
		menu.ExitScreen = Make ("Exit Panel", false);
		menu.SoundOnButton = Make ("Sound On");
		menu.SoundOffButton = Make ("Sound Off");
		return menu;
	}

	static LevelSelection BuildMap () {
		LevelSelection map = Make ("Level Selection").AddComponent<LevelSelection> ();
		map.Buttons = Make ("Buttons");
		map.Locks = Make ("Locks");
		map.GreenPath = Make ("GreenPath");
		for (int i = 0; i < 8; i++) {
			GameObject button = Make ("Level " + (i + 1), true, map.Buttons);
			// Buttons step 1.5 apart from x -5.25 to 5.25 and alternate y -1 and 1: level 1 at
			// (-5.25, -1), level 8 at (5.25, 1).
			button.transform.position = new Vector3 (-5.25f + 1.5f * i, i % 2 == 0 ? -1f : 1f);
			button.AddComponent<tk2dButton> ().enabled = false;
			Make ("Lock " + (i + 1), true, map.Locks);
			Make ("Path " + (i + 1), false, map.GreenPath);
		}
		map.Glow = Make ("Glow");
		map.pOPuP = Make ("Back Pop Up", false);
		return map;
	}

	/// <summary>
	/// Relies on BuildMap's child order, child i being level i + 1; an enabled tk2dButton counts as
	/// unlocked.
	/// </summary>
	static void PrintUnlocked (LevelSelection map) {
		string unlocked = "";
		for (int i = 0; i < 8; i++)
			if (map.Buttons.transform.GetChild (i).GetComponent<tk2dButton> ().enabled)
				unlocked += " " + (i + 1);
		Console.WriteLine ("levels unlocked:" + unlocked);
	}

	static CheckUp BuildCheckUp (out GameObject shirt, out GameObject pointer, out GameObject cap) {
		CheckUp checkUp = Make ("Check Up").AddComponent<CheckUp> ();
		checkUp.Character1 = Make ("Character 1", false);
		checkUp.Character2 = Make ("Character 2", false);
		checkUp.PopUp = Make ("Story Pop Up", false);
		checkUp.ExitPopUp = Make ("Exit Pop Up", false);
		checkUp.Cap = cap = Make ("Cap");
		cap.transform.position = new Vector3 (8f, -4.2f);
		checkUp.Picker = Make ("Picker");
		// Both start disabled because the tests expect onCapClick to enable them.
		checkUp.Picker.AddComponent<Animator> ().enabled = false;
		checkUp.Picker.AddComponent<BoxCollider> ().enabled = false;

		shirt = Make ("Shirt");
		shirt.transform.position = new Vector3 (0f, -4.2f);
		shirt.AddComponent<Animator> ();
		DragShirt drag = shirt.AddComponent<DragShirt> ();
		drag.Pointer = pointer = Make ("Shirt Pointer", false);
		pointer.transform.position = new Vector3 (0f, 0.5f);
		pointer.AddComponent<BoxCollider> ();
		drag.ShirtAfterPick = Make ("Shirt On Character", false);
		drag.Cap = cap;
		drag.StarParticle = Make ("Sparkle", false);
		drag.StarParticle.AddComponent<AudioSource> ();
		return checkUp;
	}
}
