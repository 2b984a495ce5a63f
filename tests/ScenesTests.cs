using System;
using Firebase.Analytics;
using UnityEngine;
using Xunit;

/// <summary>
/// The menus and scenes, each run by the stand-in engine.
/// </summary>
public class ScenesTests : World {

	/// <summary>
	/// Loading the menu scene first destroys the previous root objects; the music object is made
	/// before the menu so the AudioSource that Muted reads exists when the menu starts.
	/// </summary>
	static MainMenu Menu () {
		Application.LoadLevel ("Main Menu");
		Obj ("Music", typeof (AudioSource));
		MainMenu menu = Rig<MainMenu> ();
		Engine.Frame ();
		return menu;
	}

	static bool Muted => GameObject.Find ("Music").GetComponent<AudioSource> ().mute;

	/// <summary>
	/// GameLevel is stored before the map is built so it is in place when the map's scripts first
	/// run.
	/// </summary>
	static LevelSelection Map (int level) {
		PlayerPrefs.SetInt ("GameLevel", level);
		LevelSelection map = Rig<LevelSelection> (8);
		for (int i = 0; i < 8; i++) {
			// The glow asserts below expect button i at (i, i).
			At (map.Buttons.transform.GetChild (i).gameObject, i, i);
			// Buttons start disabled and paths hidden, so whatever the asserts find enabled or
			// shown, the map turned on.
			map.Buttons.transform.GetChild (i).gameObject.AddComponent<tk2dButton> ().enabled = false;
			map.GreenPath.transform.GetChild (i).gameObject.SetActive (false);
		}
		Engine.Frame ();
		return map;
	}

	/// <summary>
	/// ChracterId is set before building so the scene's first Start sees the chosen character.
	/// </summary>
	static T Scene<T> (int character) where T : MonoBehaviour {
		Game.ChracterId = character;
		T scene = Rig<T> (8, 3);
		Engine.Frame ();
		return scene;
	}

	static void Click (MonoBehaviour script, string method) => script.gameObject.SendMessage (method);

	/// <summary>
	/// PressKey queues the key; this frame's Input.NextFrame makes it read as down for exactly that
	/// frame.
	/// </summary>
	static void Escape () {
		Engine.PressKey (KeyCode.Escape);
		Engine.Frame ();
	}

	[Fact]
	public void MainMenuOpensWithoutAnAdFirstThenWithOne () {
		MainMenu menu = Menu ();
		Assert.Equal (0, AdsCalling.Instance.interstitials);
		Assert.Equal ("MainMenu", FirebaseAnalytics.events[^1]);
		Assert.Equal ("MainMenu", FirebaseAnalytics.currentScreen);
		Assert.True (RALNELOR.Instance.isMoreFunShown);
		Assert.True (menu.SoundOnButton.activeSelf);
		Assert.False (menu.SoundOffButton.activeSelf);
		Assert.False (Muted);

		// Reset clears objects, time and Input but not the ad counter, so the 1 below is the
		// second menu's ad alone.
		Engine.Reset ();
		Game.isMute = true;
		menu = Menu ();
		Assert.Equal (1, AdsCalling.Instance.interstitials);
		Assert.False (menu.SoundOnButton.activeSelf);
		Assert.True (menu.SoundOffButton.activeSelf);
		Assert.True (Muted);
	}

	[Fact]
	public void SoundButtonMutesAndUnmutes () {
		MainMenu menu = Menu ();
		Click (menu, "onSoundClick");
		// One click must set all three: Game's flag, the music source and the global listener
		// pause.
		Assert.True (Game.isMute && Muted && AudioListener.pause);
		Assert.True (menu.SoundOffButton.activeSelf);
		Assert.False (menu.SoundOnButton.activeSelf);

		Click (menu, "onSoundClick");
		Assert.False (Game.isMute || Muted || AudioListener.pause);
		Assert.True (menu.SoundOnButton.activeSelf);
		Assert.False (menu.SoundOffButton.activeSelf);
	}

	[Fact]
	public void PlaySparklesThenOpensTheMapWithLevel1 () {
		MainMenu menu = Menu ();
		menu.StarParticle.SetActive (false);
		Click (menu, "onPlayClick");
		Assert.True (menu.StarParticle.activeSelf);
		// The scene change is expected between 1.4 and 1.5 seconds after the click.
		Engine.RunFor (1.4f);
		Assert.Equal ("Main Menu", Application.loadedLevelName);
		Engine.RunFor (0.1f);
		Assert.False (RALNELOR.Instance.isMoreFunShown);
		// The click is expected to make GameLevel 1, and a later changeScene must leave a higher
		// GameLevel such as 3 alone.
		Assert.Equal (1, PlayerPrefs.GetInt ("GameLevel"));
		Assert.Equal ("LevelSelection", Application.loadedLevelName);

		PlayerPrefs.SetInt ("GameLevel", 3);
		menu = Menu ();
		menu.changeScene ();
		Assert.Equal (3, PlayerPrefs.GetInt ("GameLevel"));
	}

	[Fact]
	public void MoreFunAndRateUsOpenTheirAddresses () {
		MainMenu menu = Menu ();
		Click (menu, "onMoreFunClick");
		Click (menu, "onRateUsClick");
		Assert.Equal (new[] { RALNELOR.Instance.MoreFunAddress, RALNELOR.Instance.RateUsAddress }, Application.openedURLs);
	}

	[Fact]
	public void EscapeTogglesTheExitPanelAndExitQuits () {
		MainMenu menu = Menu ();
		menu.ExitScreen.SetActive (false);
		// Each Escape is one key-down frame and toggles the panel; quitting takes the exit button.
		Escape ();
		Assert.True (menu.ExitScreen.activeSelf);
		Escape ();
		Assert.False (menu.ExitScreen.activeSelf);
		Assert.False (Application.quitRequested);
		Click (menu, "onExitClick");
		Assert.True (Application.quitRequested);
	}

	[Fact]
	public void MapUnlocksLevelsUpToGameLevelAndGlowsOnTheLastReached () {
		// LevelId 2 with GameLevel 3: buttons and paths 1 to 3 on, locks 4 to 8 still shown, and
		// the glow on button index 2 at (2, 2).
		Game.LevelId = 2;
		LevelSelection map = Map (3);
		for (int i = 0; i < 8; i++) {
			Assert.Equal (i < 3, map.Buttons.transform.GetChild (i).GetComponent<tk2dButton> ().enabled);
			Assert.Equal (i >= 3, map.Locks.transform.GetChild (i).gameObject.activeSelf);
			Assert.Equal (i < 3, map.GreenPath.transform.GetChild (i).gameObject.activeSelf);
		}
		Assert.Equal (new Vector3 (2, 2), map.Glow.transform.position);
		Assert.Equal (1, AdsCalling.Instance.interstitials);
		Assert.Equal ("LevelSelection", RALNELOR.Instance.events[^1]);
	}

	[Fact]
	public void MapGlowStandsLowerFromIndex5AndStaysForLevelId0AndNoAdFromTheMainMenu () {
		// With LevelId 5 the glow is expected at x 5, y 4.85, which is 0.15 below button 5 at (5,
		// 5); with LevelId 0 it is expected at y 20.
		Game.LevelId = 5;
		Game.isFromMain = true;
		Vector3 glow = Map (8).Glow.transform.position;
		Assert.Equal (5, glow.x);
		Assert.Equal (4.85f, glow.y, 3);
		Assert.Equal (0, AdsCalling.Instance.interstitials);

		Game.LevelId = 0;
		LevelSelection map = Map (8);
		Assert.Equal (20, map.Glow.transform.position.y);
	}

	[Fact]
	public void MapButtonsOpenEachLevelsSceneWithItsCharacter () {
		string[] scenes = { "CheckUpScene", "SurgeryScene", "TeethScene", "MakeUpScene" };
		// Levels repeat the four scenes: level 6 gives (6 - 1) % 4 = 1, SurgeryScene, with
		// character 2. Each pass builds a fresh map after the previous click's load cleared the
		// world, and sets isFromMain so the click can be seen to clear it.
		for (int level = 1; level <= 8; level++) {
			Game.isFromMain = true;
			Click (Map (8), "onLevel" + level + "Click");
			Assert.Equal (level <= 4 ? 1 : 2, Game.ChracterId);
			Assert.Equal (scenes[(level - 1) % 4], Application.loadedLevelName);
			Assert.False (Game.isFromMain);
		}

		LevelSelection map = Map (1);
		// Escape with the back pop-up hidden is expected to leave it hidden.
		Escape ();
		Assert.False (map.pOPuP.activeSelf);
		Click (map, "onBackClick");
		Assert.True (map.pOPuP.activeSelf);
		Click (map, "onHomeClick");
		Assert.True (Game.isFromMain);
		Assert.Equal ("Main Menu", Application.loadedLevelName);
	}

	[Fact]
	public void CheckUpShowsTheCharacterAndHandlesItsButtons () {
		CheckUp checkUp = Scene<CheckUp> (1);
		Assert.True (checkUp.Character1.activeSelf);
		Assert.False (checkUp.Character2.activeSelf);
		Assert.Equal ("CheckUpScreen", DMAD.Instance.events[^1]);
		checkUp.Picker.GetComponent<Animator> ().enabled = checkUp.Picker.GetComponent<BoxCollider> ().enabled = false;

		Click (checkUp, "onCapClick");
		Assert.False (checkUp.Cap.activeSelf);
		Assert.True (checkUp.Picker.GetComponent<Animator> ().enabled && checkUp.Picker.GetComponent<BoxCollider> ().enabled);
		Click (checkUp, "onOkClick");
		Assert.False (checkUp.PopUp.activeSelf);
		Assert.Equal (1, AdsCalling.Instance.interstitials);
		Escape ();
		Assert.False (checkUp.ExitPopUp.activeSelf);
		Click (checkUp, "onBackClick");
		Assert.True (checkUp.ExitPopUp.activeSelf);

		// With GameLevel unset, finishing character 1's check-up is expected to give GameLevel 2
		// and LevelId 1; from 6 it stays 6.
		Click (checkUp, "onNextClick");
		Assert.Equal (2, PlayerPrefs.GetInt ("GameLevel"));
		Assert.Equal (1, Game.LevelId);
		Assert.Equal ("LevelSelection", Application.loadedLevelName);

		PlayerPrefs.SetInt ("GameLevel", 6);
		Click (Scene<CheckUp> (1), "onNextClick");
		Assert.Equal (6, PlayerPrefs.GetInt ("GameLevel"));
		// This load destroys the map that onNextClick opened before another check-up is built.
		Application.LoadLevel ("CheckUpScene");
		Click (Scene<CheckUp> (1), "onYesClick");
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void SurgeryShowsTheCharacterAndHandlesItsButtons () {
		SurgeryScene surgery = Scene<SurgeryScene> (2);
		Assert.True (surgery.Ch2.activeSelf);
		Assert.False (surgery.Ch1.activeSelf);
		Escape ();
		Assert.False (surgery.PopUp.activeSelf);
		Click (surgery, "onBackClick");
		Assert.True (surgery.PopUp.activeSelf);
		Click (surgery, "onYesClick");
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void TeethShowsTheCharacterAndOkShowsTheCrossPromotion () {
		TeethScene teeth = Scene<TeethScene> (1);
		Assert.True (teeth.Ch1.activeSelf);
		Assert.False (teeth.Ch2.activeSelf);
		Click (teeth, "onOkClick");
		Assert.False (teeth.Story.activeSelf);
		Assert.Equal (1, AdsCalling.Instance.crossPromotions);
		Escape ();
		Assert.False (teeth.PopUp.activeSelf);
		Click (teeth, "onBackClick");
		Assert.True (teeth.PopUp.activeSelf);
		Click (teeth, "onHomeClick");
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
	}

	/// <summary>
	/// Rows are scene, click, character, GameLevel before and after, and LevelId. LevelId numbers
	/// check-up, surgery, teeth and make-up 1 to 4 for character 1 and 5, 6, 7, 0 for character 2.
	/// GameLevel after is the larger of before and LevelId + 1. For example, character 2's check-up
	/// (LevelId 5) takes 0 to 6, and character 1's make-up (LevelId 4) leaves 6 at 6.
	/// </summary>
	[Theory]
	[InlineData (typeof (CheckUp), "onNextClick", 2, 0, 6, 5)]
	[InlineData (typeof (CheckUp), "onNextClick", 2, 7, 7, 5)]
	[InlineData (typeof (SurgeryScene), "onNextClick", 1, 0, 3, 2)]
	[InlineData (typeof (SurgeryScene), "onNextClick", 1, 6, 6, 2)]
	[InlineData (typeof (SurgeryScene), "onNextClick", 2, 0, 7, 6)]
	[InlineData (typeof (SurgeryScene), "onNextClick", 2, 8, 8, 6)]
	[InlineData (typeof (TeethScene), "onNextClick", 1, 0, 4, 3)]
	[InlineData (typeof (TeethScene), "onNextClick", 1, 6, 6, 3)]
	[InlineData (typeof (TeethScene), "onNextClick", 2, 0, 8, 7)]
	[InlineData (typeof (MakeUpScene), "onYesClick", 1, 6, 6, 4)]
	[InlineData (typeof (MakeUpScene), "onYesClick", 2, 3, 3, 0)]
	public void FinishingAStepRaisesGameLevelNeverLowersItAndMarksTheLevel (Type scene, string click, int character, int before, int after, int levelId) {
		// CheckUp's type name is not in scenesInBuild, so loadedLevel becomes -1 there; the load
		// still destroys the previous root objects.
		Application.LoadLevel (scene.Name);
		PlayerPrefs.SetInt ("GameLevel", before);
		Game.ChracterId = character;
		// No frame runs before the click, so it is handled before any Start.
		Obj (scene.Name, scene).SendMessage (click);
		Assert.Equal (after, PlayerPrefs.GetInt ("GameLevel"));
		Assert.Equal (levelId, Game.LevelId);
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
	}

	/// <summary>
	/// The three done flags are set before building so the asserts can show the scene clears them;
	/// balloons and frame are hidden afterwards so onCameraClick's showing them can be seen.
	/// </summary>
	static MakeUpScene MakeUp () {
		Application.LoadLevel ("MakeUpScene");
		Game.isLinerDone = Game.isLipstickDone = Game.isShinerDone = true;
		MakeUpScene makeUp = Scene<MakeUpScene> (1);
		makeUp.Baloons.SetActive (false);
		makeUp.Frame.SetActive (false);
		return makeUp;
	}

	[Fact]
	public void MakeUpStepsThroughLinerLipstickAndHighlighter () {
		MakeUpScene makeUp = MakeUp ();
		Assert.True (Game.isLiner);
		Assert.False (Game.isLinerDone || Game.isLipstickDone || Game.isShinerDone || Game.isLipsStick || Game.isShiner);
		Assert.False (makeUp.Frame.transform.GetChild (0).gameObject.activeSelf);
		Assert.True (makeUp.Frame.transform.GetChild (3).gameObject.activeSelf);
		Assert.True (makeUp.Ch1.activeSelf);
		Assert.False (makeUp.Ch2.activeSelf);
		Engine.RunFor (1);
		Assert.Equal (-4.28f, makeUp.ContentHolder.transform.position.x);

		// Lipstick and Highlighter are inactive, and Find returns only active objects, so of these
		// three only Liner can be found by name.
		Obj ("Lipstick", false).transform.parent = makeUp.transform;
		Obj ("Liner").transform.parent = makeUp.transform;
		Obj ("Highlighter", false).transform.parent = makeUp.transform;
		makeUp.ToolId = 3;
		Click (makeUp, "onMouseClick");
		Engine.RunFor (0.5f);
		Assert.Equal (3, Game.ToolId);
		Assert.Equal (-2.14f, makeUp.Liner.transform.GetChild (2).position.x, 3);
		Assert.Equal (-6.14f, makeUp.Liner.transform.GetChild (1).position.x, 3);
		Assert.False (makeUp.Pointer.activeSelf || makeUp.Pbar.activeSelf);

		// Each Next needs the current tool's done flag; Back walks the steps in reverse and, from
		// the liner, loads the map.
		Game.isLinerDone = true;
		Click (makeUp, "OnNextClick");
		Assert.True (Game.isLipsStick);
		Assert.True (makeUp.ContentHolder.transform.GetChild (0).GetChild (0).gameObject.activeSelf);
		Assert.False (makeUp.ContentHolder.transform.GetChild (0).GetChild (1).gameObject.activeSelf);
		Game.isLipstickDone = true;
		Click (makeUp, "OnNextClick");
		Assert.True (Game.isShiner);
		Assert.True (makeUp.Buttons.transform.GetChild (2).gameObject.activeSelf);
		Assert.False (makeUp.Buttons.transform.GetChild (0).gameObject.activeSelf);

		Click (makeUp, "OnBackClick");
		Assert.True (Game.isLipsStick);
		Assert.True (makeUp.Buttons.transform.GetChild (0).gameObject.activeSelf);
		Click (makeUp, "OnBackClick");
		Assert.True (Game.isLiner);
		Assert.Equal ("MakeUpScene", Application.loadedLevelName);
		Click (makeUp, "OnBackClick");
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void MakeUpNextWaitsForTheToolAndTheCameraForAllThree () {
		MakeUpScene makeUp = MakeUp ();
		Click (makeUp, "OnNextClick");
		Assert.True (Game.isLiner);
		Assert.False (Game.isLipsStick);

		Game.isLinerDone = Game.isLipstickDone = true;
		// Two of the three flags are not enough: nothing is shown and no cross-promotion is asked
		// for.
		Click (makeUp, "onCameraClick");
		Assert.False (makeUp.Baloons.activeSelf || makeUp.Frame.activeSelf);
		Assert.Equal (0, AdsCalling.Instance.crossPromotions);

		Game.isShinerDone = true;
		Click (makeUp, "onCameraClick");
		Assert.True (makeUp.Baloons.activeSelf && makeUp.Frame.activeSelf);
		Assert.False (makeUp.ScrollBar.activeSelf || makeUp.Buttons.activeSelf || makeUp.EyeBlinking.activeSelf);
		Assert.Equal (1, AdsCalling.Instance.crossPromotions);
	}

	[Fact]
	public void MakeUpYesGoesHomeAfterHomeAndToTheMapAfterReplay () {
		MakeUpScene makeUp = MakeUp ();
		// Yes after Home is expected to go to the main menu with GameLevel 5 and LevelId 4; Yes
		// after Replay goes to the map.
		Escape ();
		Assert.False (makeUp.PopUp.activeSelf);
		Click (makeUp, "onHomeClick");
		Assert.True (makeUp.PopUp.activeSelf);
		Click (makeUp, "onYesClick");
		Assert.Equal ("Main Menu", Application.loadedLevelName);
		Assert.True (Game.isFromMain);
		Assert.Equal (5, PlayerPrefs.GetInt ("GameLevel"));
		Assert.Equal (4, Game.LevelId);

		makeUp = MakeUp ();
		Click (makeUp, "onReplayClick");
		Click (makeUp, "onYesClick");
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void LipColourDraggedOntoTheLipsIsAppliedAndTheOthersFade () {
		Game.ToolId = 2;
		// With lipstick and highlighter already done, finishing the liner completes all three,
		// which the NextButton assert depends on.
		Game.isLipstickDone = Game.isShinerDone = true;
		DFMScript liner = Rig<DFMScript> (8);
		liner.isLiner = true;
		Hold (liner, liner.ObjetCollider);
		for (int i = 0; i < 8; i++)
			SetAlpha (liner.LinerAfterApply.transform.GetChild (i).gameObject, i == 1 ? 0 : 0.5f);

		// Press sends OnMouseDown only when the liner object is active with an enabled
		// BoxCollider.
		Engine.Press (liner.gameObject);
		Engine.Drag (liner.Lips.transform.position, 1);
		Engine.RunFor (1);
		// After a second on the lips, the bar's height is expected to equal layer 1's alpha, which
		// started at 0.
		Assert.Equal (Alpha (liner.LinerAfterApply.transform.GetChild (1).gameObject), liner.Pbar.transform.GetChild (0).localScale.y, 3);
		Engine.RunFor (1.5f);
		Engine.Release ();
		Engine.RunFor (1.5f);

		Assert.True (Alpha (liner.LinerAfterApply.transform.GetChild (1).gameObject) >= 1);
		Assert.True (Alpha (liner.LinerAfterApply.transform.GetChild (0).gameObject) <= 0);
		Assert.True (Game.isLinerDone);
		Assert.False (liner.Pbar.activeSelf);
		// Next is expected to move to x 2.64 here, where all three done flags are set; the next
		// test expects it to stay put.
		Assert.Equal (2.64f, liner.NextButton.transform.position.x, 3);
		Assert.Equal (-6.14f, liner.transform.position.x, 3);
	}

	[Fact]
	public void LipColourBarStartsAtTheLayersAlphaAndNextWaitsForAllThree () {
		Game.ToolId = 1;
		DFMScript lipstick = Rig<DFMScript> (8);
		lipstick.isLipstick = true;
		Hold (lipstick, lipstick.ObjetCollider);
		float nextX = lipstick.NextButton.transform.position.x;
		// The bar is expected to start at the layer's alpha, 0.4, at the press itself.
		SetAlpha (lipstick.LipstickAfterApply.transform.GetChild (0).gameObject, 0.4f);
		Engine.Press (lipstick.gameObject);
		Assert.Equal (0.4f, lipstick.Pbar.transform.GetChild (0).localScale.y);

		Engine.Drag (lipstick.Lips.transform.position, 1);
		Engine.RunFor (2);
		Assert.True (Game.isLipstickDone);
		// The liner and highlighter flags are not set here, so Next is expected not to move.
		Assert.Equal (nextX, lipstick.NextButton.transform.position.x);
	}

	[Theory]
	[InlineData (1)]
	[InlineData (2)]
	public void StoryShowsTheCharacterThenNextAndLoadsTheNeighbouringScenes (int character) {
		// SurgeryScene is index 3 in scenesInBuild, so its neighbours are CheckUpScene at 2 and
		// TeethScene at 4.
		Application.LoadLevel ("SurgeryScene");
		Game.ChracterId = character;
		SplashStory story = Rig<SplashStory> (2);
		story.Characters.transform.GetChild (0).gameObject.SetActive (false);
		story.Characters.transform.GetChild (1).gameObject.SetActive (false);
		story.Next.SetActive (false);
		story.PopUp.transform.localScale = new Vector3 (0, 0, 1);
		Engine.Frame ();
		Assert.True (story.Characters.transform.GetChild (character - 1).gameObject.activeSelf);
		Assert.False (story.Characters.transform.GetChild (2 - character).gameObject.activeSelf);
		Assert.Equal ("SplashStory", FirebaseAnalytics.currentScreen);
		// Next is expected to appear between 1.9 and 2.0 seconds after the first frame.
		Engine.RunFor (1.9f);
		Assert.False (story.Next.activeSelf);
		Engine.RunFor (0.1f);
		Assert.True (story.Next.activeSelf);
		Assert.Equal (1, story.PopUp.transform.localScale.x);

		Click (story, character == 1 ? "onBackClick" : "onNextClick");
		Assert.Equal (character == 1 ? 2 : 4, Application.loadedLevel);
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void LoadingBarFillsInThreeSecondsWithAnAdOnlyWhenAsked (bool isInter) {
		GameObject bar = Obj ("Bar");
		bar.transform.localScale = new Vector3 (0, 1, 1);
		GameObject screen = Obj ("Loading", typeof (LoadingScreen), bar);
		screen.GetComponent<LoadingScreen> ().isInter = isInter;
		Engine.Frame ();
		// An ad is expected within the first half second only when isInter is set; the bar fills
		// over three seconds, near half at about 1.5.
		Engine.RunFor (0.5f);
		Assert.Equal (isInter ? 1 : 0, AdsCalling.Instance.interstitials);
		Engine.RunFor (1f);
		Assert.InRange (bar.transform.localScale.x, 0.45f, 0.55f);
		Engine.RunFor (1.5f);
		Assert.Equal (1, bar.transform.localScale.x);
		Assert.False (screen.activeSelf);
	}

	[Fact]
	public void MusicPlayerIsKeptThroughLoadsAndLaterCopiesGo () {
		GameObject first = Obj ("Music", typeof (AudioSource), typeof (MusicControllar));
		// LoadLevel destroys every root object not kept, so the first music object staying active
		// means it was kept; the copy built afterwards is expected to end inactive.
		Application.LoadLevel ("LevelSelection");
		GameObject copy = Obj ("Music", typeof (AudioSource), typeof (MusicControllar));
		Assert.True (first.activeInHierarchy);
		Assert.False (copy.activeInHierarchy);
		Assert.Same (first, GameObject.Find ("Music"));
	}

	[Fact]
	public void PopUpScalesInThenShowsOk () {
		PopUpScript popUp = Rig<PopUpScript> ();
		popUp.transform.localScale = new Vector3 (0, 0, 1);
		popUp.oKbTN.SetActive (false);
		Engine.Frame ();
		Engine.RunFor (0.5f);
		// Half a second in, the pop-up is expected near half its scale, with its OK button still
		// hidden until the second half.
		Assert.InRange (popUp.transform.localScale.y, 0.45f, 0.55f);
		Assert.False (popUp.oKbTN.activeSelf);
		Engine.RunFor (0.5f);
		Assert.True (popUp.oKbTN.activeSelf);
	}

	[Fact]
	public void IdleAnimationsPulseFadeAndSlideIn () {
		ScaleTo pulse = Obj ("Pulse", typeof (ScaleTo)).GetComponent<ScaleTo> ();
		pulse.ScaleDown = 0.9f;
		pulse.ScaleUp = 1f;
		pulse.Speed = 0.01f;
		FadeinOut fade = Obj ("Fade", typeof (tk2dSprite), typeof (FadeinOut)).GetComponent<FadeinOut> ();
		fade.Speed = 0.02f;
		GameObject drop = Obj ("Drop", typeof (DropDownThenAnnimate), new Vector3 (2, 1));
		GameObject rise = Obj ("Rise", typeof (MoveUpThenAnnimate), new Vector3 (-2, -1));
		// Highs count only after frames 20 and 60, so the starting scale and alpha of 1 do not
		// count; each must be reached again.
		float lowScale = 1, highScale = 0, lowAlpha = 1, highAlpha = 0;
		Engine.Frame ();
		// After one frame Drop is expected near y 6.5 to 7 and Rise near -7 to -6.5, far from
		// where they end.
		Assert.InRange (drop.transform.position.y, 6.5f, 7);
		Assert.InRange (rise.transform.position.y, -7, -6.5f);
		for (int frame = 0; frame < 120; frame++) {
			Engine.Frame ();
			lowScale = Math.Min (lowScale, pulse.transform.localScale.y);
			highScale = Math.Max (highScale, frame > 20 ? pulse.transform.localScale.y : 0);
			lowAlpha = Math.Min (lowAlpha, Alpha (fade.gameObject));
			highAlpha = Math.Max (highAlpha, frame > 60 ? Alpha (fade.gameObject) : 0);
		}
		Assert.InRange (lowScale, 0.89f, 0.91f);
		Assert.InRange (highScale, 1f, 1.02f);
		Assert.True (lowAlpha < 0.05f && highAlpha > 0.95f);
		Assert.Equal (new Vector3 (2, 1), drop.transform.position);
		Assert.Equal (new Vector3 (-2, -1), rise.transform.position);
		Assert.True (drop.transform.localScale.x < 1 && rise.transform.localScale.x < 1);
	}
}
