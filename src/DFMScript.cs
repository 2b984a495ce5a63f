/*
 * Lets a lipstick, liner or shiner tool be dragged onto the lips, fading in the chosen shade while
 * a progress bar follows it. OnMouseDown reads the tool id and sets the bar to that shade's alpha.
 * OnMouseDrag moves the tool and changes the alphas of eight shade sprites every frame. onComplete
 * records the tool as done in GameManager, sends the tool off screen and unlocks dragging through
 * openDrag. isCollide and isDrag lock input between completion and that callback.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DFMScript : MonoBehaviour {
	private Vector3 screenPoint;
	private Vector3 offset;
	/// <summary>
	/// A 1-based index taken from GameManager.ToolId; child ObjectId-1 of each AfterApply group is
	/// the selected shade, so it must lie between 1 and that group's child count.
	/// </summary>
	int ObjectId;
	public bool isLipstick, isLiner, isShiner;
	public GameObject ObjetCollider, Lips, LipstickAfterApply, LinerAfterApply, ShinerAfterApply, NextButton, BackButton;
	private bool isCollide, isDrag;
	public GameObject Character,StarParticle,Content;
	public GameObject Pointer;
	public GameObject Pbar;
	bool isNextShow;
	/// <summary>
	/// Ignored after completion until openDrag clears isCollide; a press after that also clears
	/// isDrag.
	/// </summary>
	void OnMouseDown()
	{
		if (isCollide == false) {
			isDrag=false;

			Pointer.SetActive(true);
			Pbar.SetActive(true);
			ObjectId = GameManager.Instance.ToolId;

			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);  
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));  
			if(isLipstick)
			{
				// The bar's first child scales on y by the shade's current alpha, so a shade
				// already at 0.5 shows a half-full bar.
				Pbar.transform.GetChild(0).transform.localScale=new Vector3(1, LipstickAfterApply.transform.GetChild(ObjectId-1).GetComponent<tk2dSprite>().color.a, 1);
			}
			else if(isLiner)
			{
				Pbar.transform.GetChild(0).transform.localScale=new Vector3(1, LinerAfterApply.transform.GetChild(ObjectId-1).GetComponent<tk2dSprite>().color.a, 1);
			}
			else if(isShiner)
			{
				Pbar.transform.GetChild(0).transform.localScale=new Vector3(1, ShinerAfterApply.transform.GetChild(ObjectId-1).GetComponent<tk2dSprite>().color.a, 1);
			}


		}
	}

	/// <summary>
	/// Unless locked, a release snaps the tool back to its rest point in 0.2 s. After completion
	/// isDrag is set, so the onComplete tween moves the tool instead.
	/// </summary>
	void OnMouseUp()
	{
		if (isDrag == false) {
			iTween.MoveTo (gameObject, new Vector3 (-2.14f, -1.9727f, 0), .2f);

		}
	}

	void OnMouseDrag()
	{
		if (isDrag)
			return;
		Vector3 curScreenPoint=new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);  
		Vector3 curPosition=Camera.main.ScreenToWorldPoint(curScreenPoint)+offset;  
		transform.position=curPosition;

		// All eight slots are visited each drag frame while the tool overlaps the lips. The
		// selected slot gains 0.007 alpha and every other slot loses 0.007, so a shade needs about
		// 143 contact frames (1 / 0.007) to go from 0 to 1.
		for (int i=0; i<8; i++) {
			if (ObjetCollider.GetComponent<BoxCollider> ().bounds.Intersects (Lips.GetComponent<BoxCollider> ().bounds)) {
				if (isLipstick) {
					// Lipstick also fades any visible shiner shade, in all eight slots.
					if(ShinerAfterApply.transform.GetChild(i).GetComponent<tk2dSprite>().color.a>0)
					{
						ShinerAfterApply.transform.GetChild(i).GetComponent<tk2dSprite>().color=new Color(1, 1, 1, ShinerAfterApply.transform.GetChild(i).GetComponent<tk2dSprite>().color.a-.007f);
					}
					// Colour is rebuilt with white RGB, so only transparency changes.
					if (i == ObjectId - 1) {
						if(LipstickAfterApply.transform.GetChild(i).GetComponent<tk2dSprite>().color.a<1)
						{
							Pointer.SetActive(false);
							// Alpha can overshoot 1 by up to 0.007; the next frame then takes the
							// else branch.
							Pbar.transform.GetChild(0).transform.localScale=new Vector3(1, LipstickAfterApply.transform.GetChild(i).GetComponent<tk2dSprite>().color.a+.007f, 1);
							LipstickAfterApply.transform.GetChild(i).GetComponent<tk2dSprite>().color=new Color(1, 1, 1, LipstickAfterApply.transform.GetChild(i).GetComponent<tk2dSprite>().color.a+.007f);
						}
						else
						{
							// Once the alpha is full, the bar is hidden and reset to empty before
							// onComplete runs.
							Pbar.SetActive(false);
							Pointer.SetActive(false);
							Pbar.transform.GetChild(0).transform.localScale=new Vector3(1, 0, 1);
							onComplete ();
						}
					} else {
						if(LipstickAfterApply.transform.GetChild(i).GetComponent<tk2dSprite>().color.a>0)
						{
							LipstickAfterApply.transform.GetChild(i).GetComponent<tk2dSprite>().color=new Color(1, 1, 1, LipstickAfterApply.transform.GetChild(i).GetComponent<tk2dSprite>().color.a-.007f);
						}
					}
				}
				if (isLiner) {
					if (i == ObjectId - 1) {
						if(LinerAfterApply.transform.GetChild(i).GetComponent<tk2dSprite>().color.a<1)
						{
							Pointer.SetActive(false);
							Pbar.transform.GetChild(0).transform.localScale=new Vector3(1, LinerAfterApply.transform.GetChild(i).GetComponent<tk2dSprite>().color.a+.007f, 1);
							LinerAfterApply.transform.GetChild(i).GetComponent<tk2dSprite>().color=new Color(1, 1, 1, LinerAfterApply.transform.GetChild(i).GetComponent<tk2dSprite>().color.a+.007f);
						}
						else
						{
							Pbar.SetActive(false);
							Pointer.SetActive(false);
							Pbar.transform.GetChild(0).transform.localScale=new Vector3(1, 0, 1);
							onComplete ();
						}
						
					} else {
						if(LinerAfterApply.transform.GetChild(i).GetComponent<tk2dSprite>().color.a>0)
						{
							LinerAfterApply.transform.GetChild(i).GetComponent<tk2dSprite>().color=new Color(1, 1, 1, LinerAfterApply.transform.GetChild(i).GetComponent<tk2dSprite>().color.a-.007f);
						}
					}
				}
				if (isShiner) {
					if (i == ObjectId - 1) {
						if(ShinerAfterApply.transform.GetChild(i).GetComponent<tk2dSprite>().color.a<1)
						{
							Pointer.SetActive(false);
							Pbar.transform.GetChild(0).transform.localScale=new Vector3(1, ShinerAfterApply.transform.GetChild(i).GetComponent<tk2dSprite>().color.a+.007f, 1);
							ShinerAfterApply.transform.GetChild(i).GetComponent<tk2dSprite>().color=new Color(1, 1, 1, ShinerAfterApply.transform.GetChild(i).GetComponent<tk2dSprite>().color.a+.007f);
						}
						else
						{
							Pbar.SetActive(false);
							Pointer.SetActive(false);
							Pbar.transform.GetChild(0).transform.localScale=new Vector3(1, 0, 1);
							onComplete ();
						}
					} else {

						if(ShinerAfterApply.transform.GetChild(i).GetComponent<tk2dSprite>().color.a>0)
						{
							ShinerAfterApply.transform.GetChild(i).GetComponent<tk2dSprite>().color=new Color(1, 1, 1, ShinerAfterApply.transform.GetChild(i).GetComponent<tk2dSprite>().color.a-.007f);
						}
					}
				}
			}
		}
	}

	void Update()
	{
		// onComplete starts the same Next-button tween and sets this flag, so the tween is started
		// once more on the next frame and the flag is then cleared.
		if (isNextShow) {
			iTween.MoveTo (NextButton, iTween.Hash ("x", 2.64f, "time", 1, "easetype", iTween.EaseType.linear));
			isNextShow=false;
		}
	}

	public void openDrag()
	{
		isCollide = false;
	}

	void onComplete()
	{
		// Turning StarParticle off and on again restarts it; when muted, its AudioSource is
		// disabled first.
		if (GameManager.Instance.isMute == true)
			StarParticle.GetComponent<AudioSource> ().enabled = false;
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);
		isCollide = true;
		isDrag = true;

		if (isLiner) {
			GameManager.Instance.isLinerDone = true;
		}
		if (isLipstick) {
			GameManager.Instance.isLipstickDone = true;
		}
		if (isShiner) {
			GameManager.Instance.isShinerDone = true;
		}
		// The Next button slides in only after all three flags are set, whichever tool finishes
		// last.
		if(GameManager.Instance.isLinerDone && GameManager.Instance.isLipstickDone && GameManager.Instance.isShinerDone)
		{
			iTween.MoveTo (NextButton, iTween.Hash ("x", 2.64f, "time", 1, "easetype", iTween.EaseType.linear));
			isNextShow=true;
		}
		iTween.ScaleTo (Character, iTween.Hash ("x", .8f, "y", .8f, "time", 1, "easetype", iTween.EaseType.linear));
		// openDrag runs when this 0.5 s move ends and clears isCollide, so the tool can be picked
		// up again.
		iTween.MoveTo (gameObject, iTween.Hash ("x", -6.14f , "y", -1.9727, "time", 0.5f, "easetype", iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","openDrag"));
	}

}
