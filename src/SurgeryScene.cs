/*
 * Shows Ch1 or Ch2 to match the chosen character. Back opens PopUp, whose yes button returns to
 * LevelSelection, and Next records the finished level before going there.
 */
using UnityEngine;

public class SurgeryScene : MonoBehaviour {
	public GameObject Ch1;
	public GameObject Ch2;
	public GameObject PopUp;
	// Use this for initialization
	void Start () {
		DMAD.Instance.LogEvent ("SurgeryScene");
		if (GameManager.Instance.ChracterId == 1) {
			Ch1.SetActive (true);
			Ch2.SetActive (false);
		} else {
			Ch2.SetActive (true);
			Ch1.SetActive (false);
		}
	}

	public void onBackClick(){
		PopUp.SetActive (true);
	}

	public void onNextClick(){
		// Character 1 sets LevelId 2 and unlocks at least level 3, and any other character sets
		// LevelId 6 and unlocks at least level 7. GameLevel is only raised, never lowered.
		int level = PlayerPrefs.GetInt ("GameLevel");
		if (GameManager.Instance.ChracterId == 1) {
			GameManager.Instance.LevelId = 2;
			if (level < 3) {
				PlayerPrefs.SetInt ("GameLevel", 3);
			}
		} else {
			GameManager.Instance.LevelId = 6;
			if (level < 7) {
				PlayerPrefs.SetInt ("GameLevel", 7);
			}
		}
		Application.LoadLevel ("LevelSelection");
	}

	public void onYesClick(){
		Application.LoadLevel ("LevelSelection");
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape))
        {
			PopUp.SetActive (false);
        }
	}
}
