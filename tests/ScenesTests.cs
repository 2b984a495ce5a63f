using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1 to 17 of the game: the menus and scenes.
/// </summary>
public class ScenesTests : World {

	CheckUp CheckUpScene (int character) {
		Game.ChracterId = character;
		var checkUp = Obj ("CheckUp", typeof (CheckUp)).GetComponent<CheckUp> ();
		checkUp.Character1 = Obj ("Character1");
		checkUp.Character2 = Obj ("Character2");
		checkUp.PopUp = Obj ("PopUp");
		checkUp.ExitPopUp = Obj ("ExitPopUp", false);
		checkUp.Cap = Obj ("Cap");
		checkUp.Picker = Obj ("Picker", typeof (Animator), typeof (BoxCollider));
		Engine.Frame ();
		return checkUp;
	}

	[Fact]
	public void CheckUpNextUnlocksLevel2NeverLowersAndReturnsToTheMap () {
		var checkUp = CheckUpScene (1);
		Assert.True (checkUp.Character1.activeSelf);
		Assert.False (checkUp.Character2.activeSelf);

		checkUp.gameObject.SendMessage ("onNextClick");
		Assert.Equal (2, PlayerPrefs.GetInt ("GameLevel"));
		Assert.Equal (1, Game.LevelId);
		Assert.Equal ("LevelSelection", Application.loadedLevelName);

		PlayerPrefs.SetInt ("GameLevel", 6);
		CheckUpScene (1).gameObject.SendMessage ("onNextClick");
		Assert.Equal (6, PlayerPrefs.GetInt ("GameLevel"));
	}
}
