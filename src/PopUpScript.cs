/*
 * Scales the pop-up to full size over one second on start, and ShowOk then activates the OK
 * button.
 */
using UnityEngine;

public class PopUpScript : MonoBehaviour {
	public GameObject oKbTN;
	void Start () {
		iTween.ScaleTo (gameObject, iTween.Hash ("x", 1f, "y", 1f, "time", 1, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "ShowOk"));
		
	}

	public void ShowOk()
	{
		oKbTN.SetActive (true);
	}
	void Update () {
	}
}
