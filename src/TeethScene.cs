/*
 * Shows the matching character for the teeth-cleaning step. Next records progress and unlocks the
 * following level, while home and the back popup return to LevelSelection.
 */
using UnityEngine;

public class TeethScene : MonoBehaviour {

	public GameObject Ch1;
	public GameObject Ch2;
	public GameObject PopUp;
	public GameObject Story;
	// Use this for initialization
	void Start () {
		DMAD.Instance.LogEvent ("TeethCleaningScene");
		if (GameManager.Instance.ChracterId == 1) {
			Ch1.SetActive (true);
			Ch2.SetActive (false);
		} else {
			Ch2.SetActive (true);
			Ch1.SetActive (false);
		}
	}


	public void onHomeClick(){
		Application.LoadLevel ("LevelSelection");
	}

	public void onBackClick(){
		PopUp.SetActive (true);
	}

	public void onNextClick(){
		// Character 1 sets LevelId 3 and raises GameLevel to at least 4; other characters set
		// LevelId 7 and raise it to at least 8. A saved 9 stays 9.
		int level = PlayerPrefs.GetInt ("GameLevel");
		if (GameManager.Instance.ChracterId == 1) {			
			GameManager.Instance.LevelId = 3;
			if (level < 4) {
				PlayerPrefs.SetInt ("GameLevel", 4);
			}
		} else {
			GameManager.Instance.LevelId = 7;
			if (level < 8) {
				PlayerPrefs.SetInt ("GameLevel", 8);
			}
		}
		Application.LoadLevel ("LevelSelection");
	}

	public void onOkClick(){
		// Closing the story panel also triggers the cross-promotion ad.
		Story.SetActive (false);
		AdsCalling.Instance.ShowCrossPromotion ();
	}
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape))
        {
			PopUp.SetActive (false);
        }
	}
}
