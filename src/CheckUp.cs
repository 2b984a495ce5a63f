/*
 * Runs a check-up screen. On start it logs an event and shows the character that matches the
 * shared character id. The cap button starts the picker's animation and enables its collider, and
 * Next saves level progress in PlayerPrefs before loading the level selection scene.
 */
using UnityEngine;

public class CheckUp : MonoBehaviour {
	public GameObject Picker;
	public GameObject Cap;
	public GameObject Character1, Character2, PopUp, ExitPopUp;

	void Start () 
	{
		DMAD.Instance.LogEvent("CheckUpScreen");

		// Id 1 shows Character1; any other id, including 0, shows Character2.
		if (GameManager.Instance.ChracterId == 1) {
			Character1.SetActive(true);
			Character2.SetActive(false);
		}
		else
		{
			Character2.SetActive(true);
			Character1.SetActive(false);
		}

	}

	public void onCapClick()
	{
		Cap.SetActive (false);
		Picker.GetComponent<Animator> ().enabled=true;
		Picker.GetComponent<BoxCollider> ().enabled = true;
	}

	public void onYesClick()
	{
		Application.LoadLevel ("LevelSelection");
	}
	public void onBackClick()
	{
		ExitPopUp.SetActive (true);
	}

	public void onNextClick()
	{
		// GetInt returns 0 when the key is missing, so a first run saves 2 or 6. Progress only
		// rises: a stored 7 stays 7.
		int level=PlayerPrefs.GetInt("GameLevel");

		if(GameManager.Instance.ChracterId == 1)
		{
			GameManager.Instance.LevelId=1;
			if(level<2)
			{
				PlayerPrefs.SetInt("GameLevel",2);
			}
		}
		else
		{
			GameManager.Instance.LevelId=5;
			if(level<6)
			{
				PlayerPrefs.SetInt("GameLevel",6);
			}

		}

		Application.LoadLevel ("LevelSelection");
	}

	public void onOkClick()
	{
		PopUp.SetActive (false);
		AdsCalling.Instance.ShowInterstitial ();
	}
	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			ExitPopUp.SetActive(false);
		}
	}
}
