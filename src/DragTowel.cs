using UnityEngine;

/// <summary>
/// Same drag scheme as the tissue, but here the shower effect sprite is faded out instead of dirt.
/// </summary>
[RequireComponent(typeof(BoxCollider))]//Required Box Collider
public class DragTowel: MonoBehaviour {
	
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject ShowerEffect;
	public GameObject TowelAfterPick;
	public GameObject Chracter;//Character
	public GameObject PimpleRemover;
	public GameObject StarParticle;//Effect
	public GameObject Pointer;
	public GameObject Pbar;//Progress Bar
	int count;

	void OnMouseDown()
	{	Pbar.SetActive (true);
		Pointer.SetActive (true);
		iTween.ScaleTo(Chracter,iTween.Hash("x",1f,"y",1f,"time",1f,"easetype",iTween.EaseType.linear));
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(
			new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		// The resting towel is hidden and a separate picked-up towel object is shown while held;
		// OnMouseUp swaps them back.
		gameObject.GetComponent<Animator> ().enabled = false;//Stops The Animation For Towel
		gameObject.GetComponent<MeshRenderer>().enabled =false;//Disables Mesh Render
		TowelAfterPick.SetActive (true);


	}

	void OnMouseUp()//When Mouse Released
	{
		Pointer.SetActive (false);

		gameObject.GetComponent<Animator> ().enabled = true;
		iTween.MoveTo(gameObject,new Vector3(0f,-4.28f,0f),0.2f);
		gameObject.GetComponent<MeshRenderer>().enabled =true;
		TowelAfterPick.SetActive (false);
		gameObject.GetComponent<AudioSource> ().enabled = false;//Stops Audio

	}

	void OnMouseDrag() //When Towel Is Dragged this function is called
	{
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;/* Changes The Transform Position of Towel to Drag It */

		// While the towel overlaps the shower, the sound is switched back on every frame rather
		// than only when it is not playing.
		if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (ShowerEffect.GetComponent<BoxCollider> ().bounds)) {

			if(!GameManager.Instance.isMute)
				gameObject.GetComponent<AudioSource>().enabled =true;//Starts Audio When Touches Shower
			
			// 0.005 alpha and 0.005 bar scale per overlapping frame, so a fully opaque effect
			// needs about 200 frames.
			if (ShowerEffect.GetComponent<tk2dSprite> ().color.a > 0f) {
				
				ShowerEffect.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, ShowerEffect.GetComponent<tk2dSprite> ().color.a - 0.005f);
				Pointer.SetActive (false);
				Pbar.transform.GetChild(0).transform.localScale = new Vector3 (1f, Pbar.transform.GetChild(0).transform.localScale.y + 0.005f, 1f);//progress
						//Reduces Shower Effect Sprite's Color Alpha Value
			} else {
					gameObject.GetComponent<AudioSource>().enabled =false;//Stop Audio
					Pbar.SetActive (false);
					Pointer.SetActive (false);

				// Bar is reset to zero for the next tool before completion runs.
				Pbar.transform.GetChild(0).transform.localScale=new Vector3(1f,0f,1f);
					onComplete ();//Task Complete Call

			}
		} else {
			gameObject.GetComponent<AudioSource>().enabled =false;//Stop Audio
		
		}

	}
	/// <summary>
	/// Shrinks the character, slides the towel off to x = -8, brings the pimple remover in to x =
	/// -0.7, then removes this script so it runs once.
	/// </summary>
	void onComplete()//Function called on completing the task
	{
		if (GameManager.Instance.isMute) {
			StarParticle.GetComponent<AudioSource> ().enabled = false;
		}
		// Off then on restarts the sparkle even if it is still active.
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);//Play Sparkle Particle When Task complete
		iTween.ScaleTo(Chracter,iTween.Hash("x",0.5f,"y",0.5f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo (gameObject, iTween.Hash ("x", -8, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (PimpleRemover, iTween.Hash ("x", -0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		Destroy (gameObject.GetComponent<DragTowel> ());//Destroy This Script to Stop Functions

	}
}
