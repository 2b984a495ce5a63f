/*
 * Drives a step in which the held picker takes three pins one at a time and drops each onto a
 * tray. Press shows the pointer, stops the idle animation and slides the tray in; release sends
 * the picker home and the tray away. Once all three tray slots show, stars play, the trimmer
 * slides in and this component is removed.
 */
using UnityEngine;
using Firebase;
using Firebase.Analytics;

[RequireComponent(typeof(BoxCollider))]
public class DragPinPicker : MonoBehaviour
{
	Vector3 screenPoint;
	/// <summary>
	/// Object-to-cursor gap at press, re-added while dragging so the picker keeps its grip point
	/// instead of snapping to the cursor.
	/// </summary>
	Vector3 offset;

	public GameObject Trimmer;
	public GameObject Pointer;
	public GameObject pickerCollider;
	public GameObject Pins;
	public GameObject PinsOnTray;
	public GameObject PickerAfterPick;
	public GameObject Chracter;
	public GameObject Tray;
	public GameObject StarParticle;
	/// <summary>
	/// Pins picked so far; it also names the tray slot to reveal on a drop.
	/// </summary>
	int count;

	void OnMouseDown()
	{
		Pointer.SetActive (true);
		iTween.RotateTo (gameObject, iTween.Hash ("z",0.0f,"time",0.2f));
		iTween.ScaleTo(Chracter, iTween.Hash("x",1f,"y",1f,"time",1.0f,"easetype", iTween.EaseType.linear ));
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
		gameObject.GetComponent<Animator> ().enabled = false;

		iTween.MoveTo (Tray, iTween.Hash ("x",-2.15f,"time",0.5f,"easetype", iTween.EaseType.linear));

	}

	void OnMouseUp()
	{
		Pointer.SetActive (false);
		iTween.RotateTo (gameObject, iTween.Hash ("z",45.0f,"time",0.2f));
		iTween.MoveTo (gameObject, new Vector3(0,-4.28f,0),0.2f);		
		gameObject.GetComponent<Animator> ().enabled = true;
		iTween.MoveTo (Tray, iTween.Hash ("x", -5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}

	void OnMouseDrag()
	{
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

		transform.position = curPosition;

		// Checks a fixed three pins, so Pins and PinsOnTray each need at least three children.
		for(int i=0;i<3;i++)
		{
			// A pin is taken only while empty-handed; the else branch runs when already carrying
			// or when pin i is gone, and drops the load on tray contact.
			if (!PickerAfterPick.activeSelf && Pins.transform.GetChild(i).gameObject.activeSelf) {
				if (pickerCollider.GetComponent<BoxCollider> ().bounds.Intersects (Pins.transform.GetChild (i).GetComponent<BoxCollider> ().bounds)) {	
					if (GameManager.Instance.isMute == false) {
						Pins.transform.GetChild (i).GetComponent<AudioSource> ().enabled = true;	
					}
					Pins.transform.GetChild (i).gameObject.SetActive (false);
					GetComponent<MeshRenderer> ().enabled = false;
					PickerAfterPick.SetActive (true);
					count += 1;
				}
			} else {
				if (pickerCollider.GetComponent<BoxCollider> ().bounds.Intersects (Tray.GetComponent<BoxCollider> ().bounds)) {	
					// Example: after the second pick count is 2, so tray child 1 appears.
					PinsOnTray.transform.GetChild (count-1).gameObject.SetActive (true);
					GetComponent<MeshRenderer> ().enabled = true;
					PickerAfterPick.SetActive (false);
				}
			}
		}

		if(PinsOnTray.transform.GetChild(0).gameObject.activeSelf && PinsOnTray.transform.GetChild(1).gameObject.activeSelf && PinsOnTray.transform.GetChild(2).gameObject.activeSelf)
		{
			Pointer.SetActive (false);
			onComplete ();
		}
	}
 
	void onComplete()
	{
		if (GameManager.Instance.isMute == true) {
			StarParticle.GetComponent<AudioSource> ().enabled = false;
		}
		// Turning the particle off first makes the next line a fresh activation even if it was
		// already on.
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);
		iTween.ScaleTo(Chracter, iTween.Hash("x",0.5f,"y",0.5f,"time",1.0f,"easetype", iTween.EaseType.linear ));
		iTween.MoveTo (gameObject, iTween.Hash ("x",-8f,"time",0.5f,"easetype", iTween.EaseType.linear));
		iTween.MoveTo (Tray, iTween.Hash ("x",-8f,"time",0.5f,"easetype", iTween.EaseType.linear));

		iTween.MoveTo (Trimmer, iTween.Hash ("x",0f,"time",0.5f,"easetype", iTween.EaseType.linear));
		Destroy (gameObject.GetComponent<DragPinPicker> ());
	}
}
