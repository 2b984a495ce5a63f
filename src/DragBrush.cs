/*
 * Scrubs a dirt sprite away. While the dragged brush overlaps DirtEffect, each drag frame lowers
 * the dirt's alpha and raises the progress bar by 0.005. When the alpha reaches 0, onComplete
 * plays the star effect, shrinks Chracter, sends the brush off, slides Shiner in and destroys this
 * component. Press and release swap the idle brush for BrushAfterPick and back.
 */
using UnityEngine;

[RequireComponent (typeof (BoxCollider))]
public class DragBrush : MonoBehaviour {
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject DirtEffect, BrushAfterPick, Chracter, Shiner, BrushParticle, StarParticle;
	int count;
	public GameObject Pointer;
	public GameObject Pbar;
	void OnMouseDown()
	{
		Pbar.SetActive(true);
		Pointer.SetActive(true);
		iTween.ScaleTo (Chracter, iTween.Hash ("x", 1, "y", 1, "time", 1, "easetype", iTween.EaseType.linear));
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);  
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));  
		GetComponent<Animator> ().enabled = false;
		GetComponent<MeshRenderer> ().enabled = false;
		BrushAfterPick.SetActive (true);

	}
	
	/// <summary>
	/// A release stops the scrub sound and particles so that neither keeps running while the brush
	/// rests.
	/// </summary>
	void OnMouseUp()
	{
		Pointer.SetActive(false);
		GetComponent<Animator> ().enabled = true;
		iTween.MoveTo (gameObject, new Vector3 (0, -3.6614f, 0), .2f);
		GetComponent<MeshRenderer> ().enabled = true;
		BrushAfterPick.SetActive (false);
		GetComponent<AudioSource> ().enabled = false;
		BrushParticle.SetActive (false);
	}
	
	void OnMouseDrag()
	{
		Vector3 curScreenPoint=new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);  
		Vector3 curPosition=Camera.main.ScreenToWorldPoint(curScreenPoint)+offset;  
		transform.position=curPosition;

		if (BrushAfterPick.gameObject.GetComponent<BoxCollider> ().bounds.Intersects (DirtEffect.gameObject.GetComponent<BoxCollider> ().bounds)) {

			BrushParticle.SetActive(true);
			if(GameManager.Instance.isMute==false)
				GetComponent<AudioSource> ().enabled =true;


			// From alpha 1 it takes 200 overlapping frames (1 / 0.005) to clear. The bar grows by
			// the same step, starting from whatever scale it had.
			if (DirtEffect.GetComponent<tk2dSprite>().color.a > 0) {
				DirtEffect.GetComponent<tk2dSprite>().color=new Color(1,1,1,DirtEffect.GetComponent<tk2dSprite>().color.a - .005f);

				Pointer.SetActive(false);
				Pbar.transform.GetChild(0).transform.localScale=new Vector3(1, Pbar.transform.GetChild(0).transform.localScale.y+.005f, 1);

			}

			else
			{
				// The sound is stopped and the bar reset to empty before completion.
				GetComponent<AudioSource> ().enabled = false;
				Pbar.SetActive(false);
				Pointer.SetActive(false);
				Pbar.transform.GetChild(0).transform.localScale=new Vector3(1, 0, 1);
				onComplete();
				
				}
			}
		 else
		{
			// Moving off the dirt stops particles and sound while the drag goes on.
			BrushParticle.SetActive(false);
			GetComponent<AudioSource> ().enabled = false;
		}
	}
	
	void onComplete()
	{
		if (GameManager.Instance.isMute == true)
			StarParticle.GetComponent<AudioSource> ().enabled = false;
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);
		iTween.ScaleTo (Chracter, iTween.Hash ("x", .5f, "y", .5f, "time", 1, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (gameObject, iTween.Hash ("x", -8, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (Shiner, iTween.Hash ("x", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
		Destroy (gameObject.GetComponent<DragBrush> ());
	}
}
