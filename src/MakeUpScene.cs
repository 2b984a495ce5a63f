/*
 * Runs a three-stage makeup step for one of two characters: liner first, then lipstick, then
 * shiner. Start picks which character and frame pieces are shown, sets the liner stage as active
 * and marks no stage done in GameManager.Instance, and slides the ScrollBar in. OnNextClick and
 * OnBackClick move between stages by switching which child (0 lipstick, 1 liner, 2 shiner) of each
 * ContentHolder item is active, and onMouseClick reads that active child to pick the tool group to
 * slide out. This class only clears the done flags, and onCameraClick shows the final frame only
 * once all three are true. Home and replay open PopUp and store the choice in IsHome, which
 * onYesClick reads to pick the next scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class MakeUpScene : MonoBehaviour {

	/// <summary>
	/// One-based index of the tool this instance stands for; onMouseClick selects child ToolId - 1,
	/// so ToolId 3 picks child 2 of the active group.
	/// </summary>
	public int ToolId;
	public GameObject Lipstics;
	public GameObject Liner;
	public GameObject Shiner;
	public GameObject ContentHolder;
	public GameObject ScrollBar;
	public GameObject Character;
	public GameObject Baloons;
	public GameObject Frame;
	public GameObject Buttons;
	public GameObject EyeBlinking;
	public GameObject Ch1, Ch2;
	public GameObject Pointer, Pbar;
	public GameObject PopUp;
	// Use this for initialization
	void Start () {
		DMAD.Instance.LogEvent("MakeUpScene");
		// ChracterId 1 shows Frame child 3 and Ch1; any other value shows Frame children 0 and 1
		// and Ch2 instead. Frame child 2 is left untouched.
		if (GameManager.Instance.ChracterId == 1) {
			Frame.transform.GetChild (0).gameObject.SetActive (false);
			Frame.transform.GetChild (1).gameObject.SetActive (false);
			Frame.transform.GetChild (3).gameObject.SetActive (true);
			Ch1.SetActive (true);
			Ch2.SetActive (false);
		} else {
			Frame.transform.GetChild (0).gameObject.SetActive (true);
			Frame.transform.GetChild (1).gameObject.SetActive (true);
			Frame.transform.GetChild (3).gameObject.SetActive (false);
			Ch2.SetActive (true);
			Ch1.SetActive (false);
		}
		// Exactly one stage flag is set here and in each branch of Next and Back, so the stage
		// checks in those methods see a single current stage.
		GameManager.Instance.isLiner = true;
		GameManager.Instance.isShiner = false;
		GameManager.Instance.isLipsStick = false;

		// Cleared on every entry so progress from an earlier visit cannot unlock OnNextClick or
		// onCameraClick.
		GameManager.Instance.isLinerDone = false;
		GameManager.Instance.isShinerDone = false;
		GameManager.Instance.isLipstickDone = false;

		// Slides the ScrollBar to x -4.28 over one second, and setContentPosition then lines
		// ContentHolder up at the same x.
		iTween.MoveTo(ScrollBar, iTween.Hash("x",-4.28f,"time",1f,"easetype","linear","oncompletetarget",gameObject,"oncomplete","setContentPosition"));

	}

	public void setContentPosition(){
		// Keeps the current y but forces z to 0.
		ContentHolder.transform.position = new Vector3(-4.28f, ContentHolder.transform.position.y, 0f);
	}


	public void onCameraClick(){

		// Acts only when all three stages are done; any other click does nothing.
		if(GameManager.Instance.isLinerDone && GameManager.Instance.isLipstickDone
			&& GameManager.Instance.isShinerDone){

			AdsCalling.Instance.ShowCrossPromotion();

			// The balloon AudioSource is disabled before Baloons is activated so a muted game
			// stays silent.
			if(GameManager.Instance.isMute){
				Baloons.GetComponent<AudioSource>().enabled = false;
			}

			EyeBlinking.SetActive (false);
			Baloons.SetActive (true);
			ScrollBar.SetActive (false);
			Frame.SetActive (true);
			Buttons.SetActive (false);

		}

	}


	public void onHomeClick(){
		PopUp.SetActive (true);
		GameManager.Instance.IsHome = true;
	}

	public void onReplayClick(){
		PopUp.SetActive (true);
		GameManager.Instance.IsHome = false;
	}


	public void OnNextClick(){

		// Shrinks the character back to 0.8 and parks every tool of all three groups at (-6.14,
		// -1.9727). The loops need at least 8 children per group, or GetChild throws.
		iTween.ScaleTo(Character, iTween.Hash("x",0.8f,"y",0.8f,"time",1f,"easetype","linear"));

		for (int i = 0; i < 8; i++) {

			iTween.MoveTo (Lipstics.transform.GetChild(i).gameObject, iTween.Hash ("x", -6.14f, "y", -1.9727, "time", 0.5f, "easetype", "linear"));
			iTween.MoveTo (Liner.transform.GetChild(i).gameObject, iTween.Hash ("x", -6.14f, "y", -1.9727, "time", 0.5f, "easetype", "linear"));
			iTween.MoveTo (Shiner.transform.GetChild(i).gameObject, iTween.Hash ("x", -6.14f, "y", -1.9727, "time", 0.5f, "easetype", "linear"));
		}
		// Advances only from a finished current stage: liner done moves to lipstick, lipstick done
		// moves to shiner. The shiner stage has no next branch, so only the reset above runs.
		if (GameManager.Instance.isLinerDone && GameManager.Instance.isLiner) {
			// Snaps the ScrollBar off to the left at x -11.85 and slides it back in over half a
			// second.
			ScrollBar.transform.position = new Vector3 (-11.85f, -3.82f, 0f);
			iTween.MoveTo(ScrollBar, iTween.Hash("x",-4.28f,"time",0.5f,"easetype","linear","oncompletetarget",gameObject,"oncomplete","setContentPosition"));
			for (int i = 0; i < 8; i++) {
				// On each of the first 8 items the lipstick child is shown and the liner child
				// hidden.
				ContentHolder.transform.GetChild (i).gameObject.transform.GetChild (0).gameObject.SetActive (true);
				ContentHolder.transform.GetChild (i).gameObject.transform.GetChild (1).gameObject.SetActive (false);
			}
			GameManager.Instance.isLipsStick = true;
			GameManager.Instance.isLiner = false;
			GameManager.Instance.isShiner = false;
		} else if (GameManager.Instance.isLipstickDone && GameManager.Instance.isLipsStick) {
			ScrollBar.transform.position = new Vector3 (-11.85f, -3.82f, 0f);
			iTween.MoveTo(ScrollBar, iTween.Hash("x",-4.28f,"time",0.5f,"easetype","linear","oncompletetarget",gameObject,"oncomplete","setContentPosition"));
			for (int i = 0; i < 8; i++) {
				ContentHolder.transform.GetChild (i).gameObject.transform.GetChild (2).gameObject.SetActive (true);
				ContentHolder.transform.GetChild (i).gameObject.transform.GetChild (0).gameObject.SetActive (false);
				// Hides Buttons child 0 and shows child 2 for the shiner stage; being inside the
				// loop it repeats 8 times with the same result.
				Buttons.transform.GetChild (0).gameObject.SetActive (false);
				Buttons.transform.GetChild (2).gameObject.SetActive (true);

			}
			GameManager.Instance.isLipsStick = false;
			GameManager.Instance.isLiner = false;
			GameManager.Instance.isShiner = true;
		}
	}

	public void OnBackClick(){
		
		iTween.ScaleTo(Character, iTween.Hash("x",0.8f,"y",0.8f,"time",1f,"easetype","linear"));

		for (int i = 0; i < 8; i++) {

			iTween.MoveTo (Lipstics.transform.GetChild(i).gameObject, iTween.Hash ("x", -6.14f, "y", -1.9727, "time", 0.5f, "easetype", "linear"));
			iTween.MoveTo (Liner.transform.GetChild(i).gameObject, iTween.Hash ("x", -6.14f, "y", -1.9727, "time", 0.5f, "easetype", "linear"));
			iTween.MoveTo (Shiner.transform.GetChild(i).gameObject, iTween.Hash ("x", -6.14f, "y", -1.9727, "time", 0.5f, "easetype", "linear"));
		}
		// Steps back without checking done flags: lipstick returns to liner, shiner returns to
		// lipstick, and liner leaves for LevelSelection.
		if (GameManager.Instance.isLipsStick) {
			ScrollBar.transform.position = new Vector3 (-11.85f, -3.82f, 0f);
			iTween.MoveTo(ScrollBar, iTween.Hash("x",-4.28f,"time",0.5f,"easetype","linear","oncompletetarget",gameObject,"oncomplete","setContentPosition"));
			for (int i = 0; i < 8; i++) {
				ContentHolder.transform.GetChild (i).gameObject.transform.GetChild (1).gameObject.SetActive (true);
				ContentHolder.transform.GetChild (i).gameObject.transform.GetChild (0).gameObject.SetActive (false);
			}
			GameManager.Instance.isLipsStick = false;
			GameManager.Instance.isLiner = true;
			GameManager.Instance.isShiner = false;
		} else if (GameManager.Instance.isShiner) {
			ScrollBar.transform.position = new Vector3 (-11.85f, -3.82f, 0f);
			iTween.MoveTo(ScrollBar, iTween.Hash("x",-4.28f,"time",0.5f,"easetype","linear","oncompletetarget",gameObject,"oncomplete","setContentPosition"));
			for (int i = 0; i < 8; i++) {
				ContentHolder.transform.GetChild (i).gameObject.transform.GetChild (0).gameObject.SetActive (true);
				ContentHolder.transform.GetChild (i).gameObject.transform.GetChild (2).gameObject.SetActive (false);
			}
			// Undoes the Buttons swap made when entering the shiner stage.
			Buttons.transform.GetChild (0).gameObject.SetActive (true);
			Buttons.transform.GetChild (2).gameObject.SetActive (false);
			GameManager.Instance.isLipsStick = true;
			GameManager.Instance.isLiner = false;
			GameManager.Instance.isShiner = false;
		} else if (GameManager.Instance.isLiner) {
			Application.LoadLevel ("LevelSelection");
		}

	}


	public void onMouseClick(){

		// The hint pointer and its bar stay hidden once any tool is clicked.
		Pointer.SetActive (false);
		Pbar.SetActive (false);

		iTween.ScaleTo(Character, iTween.Hash("x",1f,"y",1f,"time",1f,"easetype","linear"));
		// Publishes this instance's ToolId so other code can see the chosen tool.
		GameManager.Instance.ToolId = gameObject.GetComponent<MakeUpScene>().ToolId;

		// The active child of this object decides the group. The chosen tool slides to x -2.14
		// with y unchanged, and the rest are parked.
		if (gameObject.transform.GetChild (0).gameObject.activeSelf) {
			for (int i = 0; i < 8; i++) {
				if (i == ToolId - 1) {
					iTween.MoveTo (Lipstics.transform.GetChild(i).gameObject, iTween.Hash ("x", -2.14f, "time", 0.5f, "easetype", "linear"));
				} else {
					iTween.MoveTo (Lipstics.transform.GetChild(i).gameObject, iTween.Hash ("x", -6.14f, "y", -1.9727, "time", 0.5f, "easetype", "linear"));
				}
			}
		} else if (gameObject.transform.GetChild (1).gameObject.activeSelf) {
			for (int i = 0; i < 8; i++) {
				if (i == ToolId - 1) {
					iTween.MoveTo (Liner.transform.GetChild(i).gameObject, iTween.Hash ("x", -2.14f, "time", 0.5f, "easetype", "linear"));
				} else {
					iTween.MoveTo (Liner.transform.GetChild(i).gameObject, iTween.Hash ("x", -6.14f, "y", -1.9727, "time", 0.5f, "easetype", "linear"));
				}
			}
		} else if (gameObject.transform.GetChild (2).gameObject.activeSelf) {
			for (int i = 0; i < 8; i++) {
				if (i == ToolId - 1) {
					iTween.MoveTo (Shiner.transform.GetChild(i).gameObject, iTween.Hash ("x", -2.14f, "time", 0.5f, "easetype", "linear"));
				} else {
					iTween.MoveTo (Shiner.transform.GetChild(i).gameObject, iTween.Hash ("x", -6.14f, "y", -1.9727, "time", 0.5f, "easetype", "linear"));
				}
			}
		}
	}

	public void onYesClick(){
		// PlayerPrefs.GetInt returns 0 when GameLevel was never saved.
		int level = PlayerPrefs.GetInt ("GameLevel");
		// Only character 1 records progress here: LevelId becomes 4 and GameLevel is raised to at
		// least 5. A saved 7 stays 7, since progress is never lowered.
		if (GameManager.Instance.ChracterId == 1) {
			GameManager.Instance.LevelId = 4;
			if (level < 5) {
				PlayerPrefs.SetInt ("GameLevel", 5);
			}
		}
		if (GameManager.Instance.IsHome) {
			GameManager.Instance.isFromMain = true;
			Application.LoadLevel ("Main Menu");
		} else {
			Application.LoadLevel ("LevelSelection");
		}
	}
	// Update is called once per frame
	void Update () {
		// Escape closes the confirmation popup without acting on it.
		if (Input.GetKeyDown (KeyCode.Escape))
        {
			PopUp.SetActive (false);
        }
	}
}
