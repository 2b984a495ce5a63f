/*
 * Logs the screen to Firebase Analytics and shows the chosen character. It then grows PopUp to
 * full size over two seconds and reveals the Next button when that finishes. The back and next
 * buttons load the neighbouring scenes by build index.
 */
using UnityEngine;
using Firebase.Analytics;

public class SplashStory : MonoBehaviour {

	public GameObject PopUp;
	public GameObject Characters;
	public GameObject Next;
	// Use this for initialization
	void Start () {
		FirebaseAnalytics.LogEvent("SplashStory");
		FirebaseAnalytics.SetCurrentScreen("SplashStory","SplashStory");
		// ChracterId is one-based, so 1 shows child 0; a value of 0 or above the child count makes
		// GetChild throw.
		Characters.transform.GetChild (GameManager.Instance.ChracterId - 1).gameObject.SetActive (true);
		iTween.ScaleTo (PopUp, iTween.Hash ("x", 1f, "y", 1f, "time", 2f, "easetype", "linear","oncompletetarget",gameObject,"oncomplete","ShowNext"));
	}

	public void ShowNext(){
		Next.SetActive (true);
	}
		
	public void onBackClick(){
		// Relies on the build order putting the previous and next story scenes on either side of
		// this one.
		Application.LoadLevel (Application.loadedLevel - 1);		
	}

	public void onNextClick(){
		Application.LoadLevel (Application.loadedLevel + 1);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
