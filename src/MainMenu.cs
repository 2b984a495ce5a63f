using UnityEngine;

/// <summary>
/// Main menu: handles the ad, analytics, sound state and starting play.
/// </summary>
public class MainMenu : MonoBehaviour {
	public GameObject StarParticle;//Effect
	public GameObject ExitScreen;//Exit Screen
	public GameObject SoundOnButton;//Sound Button
	public GameObject SoundOffButton;//Mute Button
	GameObject Music;
	void Start () {

		// No ad on the first visit; after that every return to the menu shows one.
		if (GameManager.Instance.isShowAd) {//Shovs Interstitial Ad
			AdsCalling.Instance.ShowInterstitial ();
		}
		GameManager.Instance.isShowAd = true;

		Firebase.Analytics.FirebaseAnalytics.LogEvent("MainMenu");//Firebase Analytics Main Menu
		Firebase.Analytics.FirebaseAnalytics.SetCurrentScreen("MainMenu", "MainMenu");//Firebase Analytics Main Menu
		RALNELOR.Instance.ShowCustomMoreFun ();//Shows Custom More Fun Button

		// A GameObject named "Music" must exist in the scene, or the mute calls fail.
		Music = GameObject.Find ("Music");
		/*Checks if Device is in Mute Condition*/
		if (GameManager.Instance.isMute) {
			Music.GetComponent<AudioSource>().mute=true;//Stops Audio
			SoundOnButton.SetActive(false);/*Disables Sound Button*/
			SoundOffButton.SetActive(true);/*Enables Mute Button*/
		} else {
			Music.GetComponent<AudioSource>().mute=false;//Plays Audio
			SoundOnButton.SetActive(true);/*Enables Sound Button*/
			SoundOffButton.SetActive(false);/*Disables Mute Button*/

		}
	}
	public void onMoreFunClick()//More Fun Button
	{		

		Application.OpenURL (RALNELOR.Instance.ShowMoreFun ());/*Redirects To The Speciefied URL*/
	}
	public void onRateUsClick()//Rate Us Button
	{	

		Application.OpenURL (RALNELOR.Instance.ShowRateUs ());/*Redirects To The Speciefied URL*/

	}
	public void onSoundClick()//Sound Button
	{
		if (GameManager.Instance.isMute) {/*Checks if Device is in Mute Condition*/
			Music.GetComponent<AudioSource> ().mute = false;
			GameManager.Instance.isMute = false;
			SoundOnButton.SetActive(true);/*Enables Sound Button*/
			SoundOffButton.SetActive(false);/*Disables Mute Button*/
			AudioListener.pause = false;
		} 
		else {
			// Muting also pauses the AudioListener, which silences all audio, not only the music.
			AudioListener.pause = true;
			Music.GetComponent<AudioSource> ().mute = true;
			GameManager.Instance.isMute = true;
			SoundOnButton.SetActive(false);/*Disables Sound Button*/
			SoundOffButton.SetActive(true);/*Enables Mute Button*/

		}
	}
	public void onPlayClick()//Play Button
	{
		StarParticle.SetActive (true);/*Plays Sparkle Effect*/
		// The delay lets the sparkle play before the scene changes.
		Invoke ("changeScene", 1.5f);/*Waits For 1.5 Seconds*/
	}
	public void changeScene()
	{	
		RALNELOR.Instance.HideCustomMoreFun ();/*Hides Custom More Fun Button*/

		int levelno = PlayerPrefs.GetInt ("GameLevel");/*Fetches GameLevel Data and Assign in Integer Variable*/
		// Sets GameLevel to at least 1, so level 1 is always unlocked on the selection map.
		if (levelno < 1)
			PlayerPrefs.SetInt ("GameLevel", 1);/*Checks if GameLevel Data is less then one then set GameLevel to one in PlayerPrefs*/
		Application.LoadLevel("LevelSelection");/*Loads the Scene Thats Stored in Quotes*/

	}
	public void onExitClick()//Exit Button
	{
		Application.Quit ();/*Exits Game*/
	}
	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {/*Checks for D_BUTTON on Android Device*/
			if(ExitScreen.activeSelf)
			{
				ExitScreen.SetActive(false);/*Disable the Exit Panel if Already Showing*/
			}else
				ExitScreen.SetActive(true);/*Enable the Exit Panel if not Showing*/

		}
	}
}
