using UnityEngine;
using UnityEngine.SceneManagement;



/// <summary>
/// Unlocks as many map buttons as the saved GameLevel value and marks the last level played.
/// </summary>
public class LevelSelection : MonoBehaviour {
	public GameObject Buttons;//All Level Buttons
	public GameObject pOPuP;//Back Pop Up Panel
	public GameObject Locks;//Locks of Levels
	public GameObject GreenPath;//Between The Levels
	public GameObject Glow;//Glow For Last Opened Level
	int Level;//Stores Total Level Played

	void Start () {
		RALNELOR.Instance.LogEvent ("LevelSelection");//Logs Current Active Screen

		// An interstitial ad is shown only when this scene was reached from somewhere other than
		// the main menu.
		if (!GameManager.Instance.isFromMain)
			AdsCalling.Instance.ShowInterstitial ();//Show Interstitial Ad

		Level = PlayerPrefs.GetInt ("GameLevel");//Total Levels Stored In PlayerPrefs


		// GameLevel must not be greater than the number of children under Buttons, Locks and
		// GreenPath, or GetChild goes out of range.
		for (int i = 0; i < Level ; i++) {//Enabling Previos Played Level For Replaying
			Buttons.transform.GetChild (i).GetComponent<tk2dButton> ().enabled = true;

			Locks.transform.GetChild (i).gameObject.SetActive(false);//Diable Lock of Level
			GreenPath.transform.GetChild (i).gameObject.SetActive(true);//Enable Path
		}

		// LevelId is used as a child index, so it must be a valid button index. An id of 0 means
		// no glow is moved.
		if (GameManager.Instance.LevelId != 0) {//if Not Zero that Means This Scene is Loaded From Task Complete 
		/*Shows Glow For Last Played Level*/

			if (GameManager.Instance.LevelId < 5) {//Only Change X axis
				// From index 5 on, the glow is placed 0.15 lower than the button.
				Glow.transform.position = Buttons.transform.GetChild (GameManager.Instance.LevelId).transform.position;
			} else {//Change X,Y axis To Match
				Glow.transform.position = new Vector3 (Buttons.transform.GetChild (GameManager.Instance.LevelId).transform.position.x, Buttons.transform.GetChild (GameManager.Instance.LevelId).transform.position.y-0.15f, 0);
			}
		}
	}

	public void onHomeClick()
	{/*Load Main Menu Scene*/
		GameManager.Instance.isFromMain = true;

		Application.LoadLevel ("Main Menu");
	}
	public void onBackClick()
	{
		pOPuP.SetActive (true);
	}
	public void onLevel1Click()
	{	

		// Clearing this makes the next time this scene is shown display an interstitial.
		GameManager.Instance.isFromMain = false;
		// Levels 1 to 4 use character 1 and levels 5 to 8 use character 2, running through the
		// same four scenes.
		GameManager.Instance.ChracterId = 1;
		Application.LoadLevel ("CheckUpScene");
	}
	public void onLevel2Click()
	{	

		GameManager.Instance.isFromMain = false;
		GameManager.Instance.ChracterId = 1;
		Application.LoadLevel ("SurgeryScene");
	}
	public void onLevel3Click()
	{

		GameManager.Instance.isFromMain = false;
		GameManager.Instance.ChracterId = 1;
		Application.LoadLevel ("TeethScene");
	}
	public void onLevel4Click()
	{


		GameManager.Instance.isFromMain = false;
		GameManager.Instance.ChracterId = 1;
		Application.LoadLevel ("MakeUpScene");
	}
	public void onLevel5Click()
	{

		GameManager.Instance.isFromMain = false;
		GameManager.Instance.ChracterId =2;
		Application.LoadLevel ("CheckUpScene");
	}
	public void onLevel6Click()
	{


		GameManager.Instance.isFromMain = false;
		GameManager.Instance.ChracterId = 2;
		Application.LoadLevel ("SurgeryScene");
	}
	public void onLevel7Click()
	{


		GameManager.Instance.isFromMain = false;
		GameManager.Instance.ChracterId = 2;
		Application.LoadLevel ("TeethScene");
	}
	public void onLevel8Click()
	{


		GameManager.Instance.isFromMain = false;
		GameManager.Instance.ChracterId = 2;
		Application.LoadLevel ("MakeUpScene");
	}
	void Update()
	{
		// Escape only closes the pop-up here; it never opens it.
		if (Input.GetKeyDown(KeyCode.Escape)) {//For Closing Pop Up
			pOPuP.SetActive (false);
		}
	}

}
