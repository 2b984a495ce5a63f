/*
 * Drives a step where the held shiner brightens a teeth sprite by rubbing over it, with a progress
 * bar that fills alongside. Press shows the bar and pointer, enlarges and straightens the shiner;
 * release sends it home tilted and silences it. Each drag frame spent over the teeth raises their
 * alpha and the bar; when the teeth reach full alpha the bar is reset and hidden, balloons and
 * stars play, the next button slides in and the component is removed.
 */
using UnityEngine;
using Firebase;
using Firebase.Analytics;

[RequireComponent(typeof(BoxCollider))]
public class DragShiner : MonoBehaviour
{
	Vector3 screenPoint;
	Vector3 offset;
	public GameObject ShiningTeeth;
	public GameObject ShinerCollider;
	public GameObject Chracter;
	public GameObject NextButton;
	public GameObject StarParticle;
	public GameObject ShinerParticle;
	public GameObject Baloons;
	public GameObject Pointer;
	public GameObject Pbar;
	/// <summary>
	/// isDrag is never set, so the guards on it always pass.
	/// </summary>
	bool isDrag;

	void OnMouseDown()
	{
		Pbar.SetActive (true);
		Pointer.SetActive (true);
		iTween.ScaleTo(Chracter, iTween.Hash("x",1f,"y",1f,"time",1.0f,"easetype", iTween.EaseType.linear ));
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		iTween.RotateTo (gameObject, new Vector3 (0, 0, 0), 0.2f);
		iTween.ScaleTo (gameObject, new Vector3(1.2f,1.2f,1.0f), 0.2f);
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));	
		gameObject.GetComponent<Animator> ().enabled = false;
	}

	void OnMouseUp()
	{
		if (isDrag == false) {
			Pointer.SetActive (false);
			gameObject.GetComponent<Animator> ().enabled = true;
			iTween.MoveTo (gameObject, new Vector3(0,-4.02f,0),0.2f);
			iTween.RotateTo (gameObject, new Vector3 (0, 0, 65), 0.2f);
			gameObject.GetComponent<AudioSource> ().enabled = false;
			ShinerParticle.SetActive (false);
		}
	}

	void OnMouseDrag()
	{		
		if (isDrag == true) {
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

		transform.position = curPosition;
		if (ShinerCollider.GetComponent<BoxCollider> ().bounds.Intersects (ShiningTeeth.GetComponent<BoxCollider> ().bounds)) {
			ShinerParticle.SetActive (true);
			if (GameManager.Instance.isMute == false) {
				gameObject.GetComponent<AudioSource> ().enabled = true;	
			}
			// Each drag frame of contact adds 0.005 alpha, so teeth starting at 0 need about 200
			// frames; the colour is rebuilt as white, dropping any tint.
			if (ShiningTeeth.GetComponent<tk2dSprite> ().color.a < 1) {
				ShiningTeeth.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, ShiningTeeth.GetComponent<tk2dSprite> ().color.a + 0.005f);  
				Pointer.SetActive (false);
				// The bar's y scale grows by the same 0.005 per frame, so it moves in step with
				// the teeth's alpha.
				Pbar.transform.GetChild (0).transform.localScale = new Vector3 (1, Pbar.transform.GetChild (0).transform.localScale.y + 0.005f, 1);
			}
			else 
			{
				ShinerParticle.SetActive (false);
				gameObject.GetComponent<AudioSource> ().enabled = false;	
				Pbar.SetActive (false);
				Pointer.SetActive (false);
				// Zeroing the bar's fill leaves it empty if it is shown again.
				Pbar.transform.GetChild (0).transform.localScale = new Vector3 (1, 0, 1);
				onComplete ();
			}
		} else {
			// Leaving the teeth stops the particle and sound until contact resumes.
			ShinerParticle.SetActive (false);
			gameObject.GetComponent<AudioSource> ().enabled = false;
		}
	}

	void onComplete()
	{	
		if (GameManager.Instance.isMute == true) {
			StarParticle.GetComponent<AudioSource> ().enabled = false;
			Baloons.GetComponent<AudioSource> ().enabled = false;
		}
		Baloons.SetActive (true);
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);
		iTween.ScaleTo(Chracter, iTween.Hash("x",0.5f,"y",0.5f,"time",1.0f,"easetype", iTween.EaseType.linear ));
		iTween.MoveTo (gameObject, iTween.Hash ("x",-8.0f,"time",0.5f,"easetype", iTween.EaseType.linear));
		iTween.MoveTo (NextButton, iTween.Hash ("x",2.64f,"time",1f,"easetype", iTween.EaseType.linear));
		Destroy (gameObject.GetComponent<DragShiner> ());
	}
}
