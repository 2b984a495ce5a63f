/*
 * Runs a spraying step in which holding the spray over a target fills a progress bar. Press starts
 * the sound unless muted and shows the picked-up spray, its particle and the bar; release hides
 * them and tweens the spray home. Completion comes after 300 drag frames of contact, then balloons
 * and stars play, the next button slides in and this component is removed.
 */
using UnityEngine;
using Firebase;
using Firebase.Analytics;

[RequireComponent(typeof(BoxCollider))]
public class DragSpray : MonoBehaviour
{
	Vector3 screenPoint;
	Vector3 offset;
	public GameObject SprayParticle;
	public GameObject MWeffect;
	public GameObject SprayAfterPick;
	public GameObject Chracter;
	public GameObject NextButton;
	public GameObject StarParticle;
	public GameObject Baloons;
	public GameObject Pointer;
	/// <summary>
	/// Drag frames spent touching the target; it is never reset, so contact over several presses
	/// adds up.
	/// </summary>
	int count;
	public GameObject Pbar;

	void OnMouseDown()
	{
		if (GameManager.Instance.isMute == false) {
			gameObject.GetComponent<AudioSource> ().enabled = true;	
		}
		Pbar.SetActive (true);
		Pointer.SetActive (true);
		iTween.ScaleTo(Chracter, iTween.Hash("x",1f,"y",1f,"time",1.0f,"easetype", iTween.EaseType.linear ));
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));	
		gameObject.GetComponent<Animator> ().enabled = false;
		GetComponent<MeshRenderer> ().enabled = false;
		SprayAfterPick.SetActive (true);
		SprayParticle.SetActive (true);
	}

	void OnMouseUp()
	{
		Pointer.SetActive (false);
		gameObject.GetComponent<AudioSource> ().enabled = false;
		gameObject.GetComponent<Animator> ().enabled = true;
		iTween.MoveTo (gameObject, new Vector3(0,-3.6614f,0),0.2f);	
		GetComponent<MeshRenderer> ().enabled = true;
		SprayAfterPick.SetActive (false);
		SprayParticle.SetActive (false);
	}

	void OnMouseDrag()
	{
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

		transform.position = curPosition;
		// Contact uses the picked-up spray's collider, not this object's own.
		if (SprayAfterPick.GetComponent<BoxCollider> ().bounds.Intersects (MWeffect.GetComponent<BoxCollider> ().bounds)) {
			count += 1;
			Pointer.SetActive (false);
			// At 0.005 per frame, 300 frames add 1.5 to the bar's y scale.
			Pbar.transform.GetChild (0).transform.localScale = new Vector3 (1, Pbar.transform.GetChild (0).transform.localScale.y + 0.005f, 1);
		}
		// count rises by exactly 1 per contact frame, so the equality is reached on the 300th.
		if (count == 300) {
			Pbar.SetActive (false);
			Pointer.SetActive (false);
			Pbar.transform.GetChild (0).transform.localScale = new Vector3 (1, 0, 1);
			onComplete ();
		}
	}

 	void onComplete()
	{
		if (GameManager.Instance.isMute == true) {
			StarParticle.GetComponent<AudioSource> ().enabled = false;
			Baloons.GetComponent<AudioSource> ().enabled = false;
		}
		gameObject.GetComponent<AudioSource> ().enabled = false;
		Baloons.SetActive (true);
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);
		iTween.ScaleTo(Chracter, iTween.Hash("x",0.5f,"y",0.5f,"time",1.0f,"easetype", iTween.EaseType.linear ));
		iTween.MoveTo (gameObject, iTween.Hash ("x",-8.0f,"time",0.5f,"easetype", iTween.EaseType.linear));
		iTween.MoveTo (NextButton, iTween.Hash ("x",2.64f,"time",1f,"easetype", iTween.EaseType.linear));
		Destroy (gameObject.GetComponent<DragSpray> ());
	}
}
