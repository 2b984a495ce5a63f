/*
 * Lets the player drag the shirt onto the pointer object; on contact the shirt is hidden, its
 * picked-up version shown, stars play, the cap slides to x 0 and the component removes itself.
 * Releasing early tweens the shirt back home and restarts its idle animation.
 */
using UnityEngine;
using Firebase;
using Firebase.Analytics;

[RequireComponent(typeof(BoxCollider))]
public class DragShirt : MonoBehaviour
{
	Vector3 screenPoint;
	Vector3 offset;
	public GameObject Pointer;
	public GameObject ShirtAfterPick;
	public GameObject Cap;
	public GameObject StarParticle;

	void OnMouseDown()
	{
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
		Pointer.SetActive (true);
		gameObject.GetComponent<Animator> ().enabled = false;
	}

	void OnMouseUp()
	{
		iTween.MoveTo (gameObject, new Vector3(0,-4.2f,0),0.2f);	
		gameObject.GetComponent<Animator> ().enabled = true;
		Pointer.SetActive (false);
	}

	void OnMouseDrag()
	{
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

		transform.position = curPosition;
		// The drop target is the pointer's own collider, which is shown on press and hidden on
		// release.
		if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) {
			// onComplete still runs after hiding because this call is already executing.
			gameObject.SetActive (false);
			ShirtAfterPick.SetActive (true);
			Pointer.SetActive (false);
			onComplete ();
		}
	}

	void onComplete()
	{
		if (GameManager.Instance.isMute == true) {
			StarParticle.GetComponent<AudioSource> ().enabled = false;
		}
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);
		iTween.MoveTo (Cap, iTween.Hash ("x",0f,"time",1f,"easetype", iTween.EaseType.linear));
		Destroy (gameObject.GetComponent<DragShirt> ());
	}
}
