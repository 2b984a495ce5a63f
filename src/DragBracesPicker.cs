/*
 * Runs a two-step drag: the picker is dragged onto the braces to take them, then onto a tray that
 * slides in on each press, leaving the braces there. OnMouseDrag picks the step by whether
 * PickerAfterPick is active and the braces are still shown. Reaching the tray sets isDrag and
 * slides the tray off; when that tween ends, onComplete plays the star effect, brings MouthWash in
 * and destroys this component.
 */
using UnityEngine;

[RequireComponent (typeof (BoxCollider))]
public class DragBracesPicker : MonoBehaviour {
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject MouthWash, pickerCollider, Braces, BracesOnTray, PickerAfterPick, Chracter, Tray, StarParticle;
	bool isDrag;
	public GameObject Pointer;
	void OnMouseDown()
	{
		// Once the braces are on the tray, a press would replace the tray's slide and its onComplete.
		if(isDrag)
			return;
		Pointer.SetActive(true);
		// A press straightens the picker, grows Chracter to full scale, stops the idle animation
		// and slides the tray in to x -2.15.
		iTween.RotateTo (gameObject, iTween.Hash ("z", 0, "time", 0.2f));

		iTween.ScaleTo (Chracter, iTween.Hash ("x", 1, "y", 1, "time", 1, "easetype", iTween.EaseType.linear));
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);  
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));  
		GetComponent<Animator> ().enabled = false;
		iTween.MoveTo (Tray, iTween.Hash ("x", -2.15f, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}
	
	void OnMouseUp()
	{
		// An early release tilts the picker back to 45 degrees, returns it to its rest point,
		// restarts the animation and slides the tray back out to x -5.
		if (isDrag == false) {
			Pointer.SetActive(false);
			iTween.RotateTo (gameObject, iTween.Hash ("z", 45, "time", 0.2f));
			iTween.MoveTo (gameObject, new Vector3 (0, -4.28f, 0), .2f);
			GetComponent<Animator> ().enabled = true;
			iTween.MoveTo (Tray, iTween.Hash ("x", -5, "time", 0.5f, "easetype", iTween.EaseType.linear));

		}
		}
	
	void OnMouseDrag()
	{
		if(isDrag)
			return;
		Vector3 curScreenPoint=new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);  
		Vector3 curPosition=Camera.main.ScreenToWorldPoint(curScreenPoint)+offset;  
		transform.position=curPosition;



		// Step one: while the braces are shown and not yet held, touching them hides the braces
		// and the picker's own renderer and shows PickerAfterPick instead; pick-up sound plays
		// unless muted.
		if (PickerAfterPick.activeSelf == false && Braces.activeSelf == true) {
			if (pickerCollider.GetComponent<BoxCollider> ().bounds.Intersects (Braces.GetComponent<BoxCollider> ().bounds)) {

				Pointer.SetActive(false);
				if(GameManager.Instance.isMute==false)
					GetComponent<AudioSource> ().enabled = true;
				Braces.SetActive (false);
				gameObject.GetComponent<MeshRenderer> ().enabled = false;
				
				PickerAfterPick.SetActive (true);
			}
		} else {

			// Step two: touching the tray shows the braces on it and restores the empty picker;
			// isDrag then blocks all further input.
			if (pickerCollider.GetComponent<BoxCollider> ().bounds.Intersects (Tray.GetComponent<BoxCollider> ().bounds)) {
				BracesOnTray.gameObject.SetActive (true);
				gameObject.GetComponent<MeshRenderer> ().enabled = true;
				PickerAfterPick.SetActive (false);
				isDrag = true;
				iTween.MoveTo (Tray, iTween.Hash ("x", -8, "time", 0.5f,"easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));
			
			}
		}
	}
	
	void onComplete()
	{
		if (GameManager.Instance.isMute == true)
			StarParticle.GetComponent<AudioSource> ().enabled = false;
		Pointer.SetActive(false);
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);

		iTween.ScaleTo (Chracter, iTween.Hash ("x", .5f, "y", .5f, "time", 1, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (gameObject, iTween.Hash ("x", -8, "time", 0.5f,"easetype", iTween.EaseType.linear));
		iTween.MoveTo (MouthWash, iTween.Hash ("x",0, "time", 0.5f,"easetype", iTween.EaseType.linear));

		// Removing the component ends all mouse handling for this object.
		Destroy (gameObject.GetComponent<DragBracesPicker> ());
	}
}
