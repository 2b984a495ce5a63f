/*
 * Runs a rinsing step: the held shower fades out the soap patches it passes over while a progress
 * bar fills, and a shower overlay, bubbles sprite and wound sprite change alongside. Once 19
 * patches are fully clear, the step shows a Next button and slides the shower away, but the
 * component stays alive; clicking Next shows an interstitial ad and, three seconds later, brings
 * in the towel and removes this component.
 */
using UnityEngine;
using Firebase;
using Firebase.Analytics;

[RequireComponent(typeof(BoxCollider))]
public class DragShower : MonoBehaviour
{
	Vector3 screenPoint;
	Vector3 offset;
	public GameObject SoapEffect;
	public GameObject Bubbles;
	public GameObject ShowerEffect;
	public GameObject Towel;
	public GameObject Chracter;
	public GameObject ShowerParticle;
	public GameObject Wound;
	public GameObject ShowerCollider;
	public GameObject StarParticle;
	public GameObject Next;
	public GameObject Pointer;
	public GameObject Pbar;
	/// <summary>
	/// Set on completion; since the component lives on until Next is pressed, it blocks all three
	/// mouse handlers afterwards.
	/// </summary>
	bool isDone;
	/// <summary>
	/// Patches fully cleared; each counts once because a patch at alpha 0 or below is skipped by
	/// the outer check.
	/// </summary>
	int count;

	void OnMouseDown()
	{
		if (isDone == false) {
			Pbar.SetActive (true);
			Pointer.SetActive (true);
			iTween.ScaleTo(Chracter, iTween.Hash("x",1f,"y",1f,"time",1.0f,"easetype", iTween.EaseType.linear ));
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));	
			gameObject.GetComponent<Animator> ().enabled = false;
			ShowerParticle.SetActive (true);
			if (GameManager.Instance.isMute == false) {
				gameObject.GetComponent<AudioSource> ().enabled = true;
			}
		}
	}

	void OnMouseUp()
	{
		if (isDone == false) {
			Pointer.SetActive (false);
			gameObject.GetComponent<AudioSource> ().enabled = false;
			gameObject.GetComponent<Animator> ().enabled = true;
			iTween.MoveTo (gameObject, new Vector3 (0, -4.28f, 0), 0.2f);
			ShowerParticle.SetActive (false);
		}
	}

	void OnMouseDrag()
	{
		if (isDone == true) {
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

		transform.position = curPosition;
		for (int i = 0; i < SoapEffect.transform.childCount; i++) {
			if (SoapEffect.transform.GetChild (i).GetComponent<tk2dSprite> ().color.a > 0) {
				if (ShowerCollider.GetComponent<BoxCollider> ().bounds.Intersects (SoapEffect.transform.GetChild (i).GetComponent<BoxCollider> ().bounds)) {
					SoapEffect.transform.GetChild (i).GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, SoapEffect.transform.GetChild (i).GetComponent<tk2dSprite> ().color.a - 0.005f);
					Pointer.SetActive (false);
					// With 19 patches starting at alpha 1, that is about 200 steps each, 3800 in
					// all, which grows the bar by about 0.95.
					Pbar.transform.GetChild (0).transform.localScale = new Vector3 (1, Pbar.transform.GetChild (0).transform.localScale.y + 0.00025f, 1);
					// The overlay fades only until its alpha hits 0, driven by contact with any
					// patch, while the bubbles rise and the wound fades at the same 0.005 rate.
					if (ShowerEffect.GetComponent<tk2dSprite> ().color.a > 0) {
						ShowerEffect.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, ShowerEffect.GetComponent<tk2dSprite> ().color.a - 0.005f);
						Bubbles.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, Bubbles.GetComponent<tk2dSprite> ().color.a + 0.005f);
						Wound.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, Wound.GetComponent<tk2dSprite> ().color.a - 0.005f);
					}
					if (SoapEffect.transform.GetChild (i).GetComponent<tk2dSprite> ().color.a <= 0) {
						count += 1;
					}
				}
			}
		}
		// Equality means completion needs exactly 19 cleared patches, so SoapEffect needs at least
		// 19 children.
		if (count == 19) {
			Pbar.SetActive (false);
			Pointer.SetActive (false);
			Pbar.transform.GetChild (0).transform.localScale = new Vector3 (1, 0, 1);
			isDone = true;
			onComplete ();
		}
	}

	public void onNextClick()
	{
		AdsCalling.Instance.ShowInterstitial ();
		// The delay is by method name, so renaming ShowNextTool breaks it.
		Invoke ("ShowNextTool",3f);
	}

	public void ShowNextTool()
	{
		Next.SetActive (false);
		iTween.MoveTo (Towel, iTween.Hash ("x",0f,"time",0.5f,"easetype", iTween.EaseType.linear));
		Destroy (gameObject.GetComponent<DragShower> ());
	}

	void onComplete()
	{
		if (GameManager.Instance.isMute == true) {
			StarParticle.GetComponent<AudioSource> ().enabled = false;
		}
		Next.SetActive (true);
		gameObject.GetComponent<AudioSource> ().enabled = false;
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);
		iTween.ScaleTo(Chracter, iTween.Hash("x",0.5f,"y",0.5f,"time",1.0f,"easetype", iTween.EaseType.linear ));
		iTween.MoveTo (gameObject, iTween.Hash ("x",-10.0f,"time",0.5f,"easetype", iTween.EaseType.linear));

	}
}
