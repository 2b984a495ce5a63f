/*
 * Runs a lathering step: the held soap raises the alpha of soap patches it touches, playing sound
 * while it does and filling a progress bar. Press swaps the soap mesh for its picked-up version;
 * release swaps back and tweens it home. Once 19 patches reach full alpha, the sound and bar are
 * cleared, stars play, the soap leaves, the shower slides in and this component is removed.
 */
using UnityEngine;
using Firebase;
using Firebase.Analytics;

[RequireComponent(typeof(BoxCollider))]
public class DragSoap : MonoBehaviour
{
	Vector3 screenPoint;
	Vector3 offset;
	public GameObject SoapEffect;
	public GameObject SoapAfterPick;
	public GameObject Chracter;
	public GameObject Shower;
	public GameObject StarParticle;
	public GameObject Pointer;
	/// <summary>
	/// Patches brought to full alpha; a patch counts once because one at alpha 1 or more is skipped
	/// afterwards.
	/// </summary>
	int count;
	public GameObject Pbar;

	void OnMouseDown()
	{
		Pbar.SetActive (true);
		Pointer.SetActive (true);
		iTween.ScaleTo(Chracter, iTween.Hash("x",1f,"y",1f,"time",1.0f,"easetype", iTween.EaseType.linear ));
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));	
		gameObject.GetComponent<Animator> ().enabled = false;
		GetComponent<MeshRenderer> ().enabled = false;
		SoapAfterPick.SetActive (true);
	}

	void OnMouseUp()
	{
		Pointer.SetActive (false);
		gameObject.GetComponent<Animator> ().enabled = true;
		iTween.MoveTo (gameObject, new Vector3(0,-4.28f,0),0.2f);	
		GetComponent<MeshRenderer> ().enabled = true;
		SoapAfterPick.SetActive (false);
		gameObject.GetComponent<AudioSource> ().enabled = false;
	}

	void OnMouseDrag()
	{
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

		transform.position = curPosition;
		// Set when any unfinished patch is under the soap this frame.
		bool isTouching = false;
		for (int i = 0; i < SoapEffect.transform.childCount; i++) {
			if (SoapEffect.transform.GetChild (i).GetComponent<tk2dSprite> ().color.a < 1) {
				if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (SoapEffect.transform.GetChild (i).GetComponent<BoxCollider> ().bounds)) {
					isTouching = true;
					if (GameManager.Instance.isMute == false) {
						gameObject.GetComponent<AudioSource> ().enabled = true;
					}
					// The step applies per drag frame to each touching patch, so overlapping
					// patches fill together.
					SoapEffect.transform.GetChild (i).GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, SoapEffect.transform.GetChild (i).GetComponent<tk2dSprite> ().color.a + 0.01f);
					Pointer.SetActive (false);
					// Example: 19 patches from alpha 0 at 0.01 per step take 100 steps each, 1900
					// in all, growing the bar by 0.95.
					Pbar.transform.GetChild (0).transform.localScale = new Vector3 (1, Pbar.transform.GetChild (0).transform.localScale.y + 0.0005f, 1);
					if (SoapEffect.transform.GetChild (i).GetComponent<tk2dSprite> ().color.a >= 1) {
						count += 1;
					}

				}

			}
		}
		// Sound stops only when the soap touches no unfinished patch.
		if (isTouching == false) {
			gameObject.GetComponent<AudioSource> ().enabled = false;
		}
		// Completion needs exactly 19 patches, so SoapEffect must have at least 19 children.
		if (count == 19) {
			gameObject.GetComponent<AudioSource> ().enabled = false;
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
		}
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);
		iTween.ScaleTo(Chracter, iTween.Hash("x",0.5f,"y",0.5f,"time",1.0f,"easetype", iTween.EaseType.linear ));
		iTween.MoveTo (gameObject, iTween.Hash ("x",-8f,"time",0.5f,"easetype", iTween.EaseType.linear));
		iTween.MoveTo (Shower, iTween.Hash ("x",0f,"time",0.5f,"easetype", iTween.EaseType.linear));
		Destroy (gameObject.GetComponent<DragSoap> ());
	}
}
