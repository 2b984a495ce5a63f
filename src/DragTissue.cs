using UnityEngine;

/// <summary>
/// Dragging follows the mouse at a fixed offset from the grab point, and each drag frame while
/// overlapping the dirt wipes off a bit more of it.
/// </summary>
[RequireComponent(typeof(BoxCollider))] //Required Box Collider
public class DragTissue : MonoBehaviour {
	
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Dirt;//Gets The Dirt
	public GameObject Pointer;
	public GameObject Pbar;//Progress Bar
	public GameObject Box;//Tissue Box
	public GameObject Picker;//Picker to appear after tissue is done
	public GameObject Chracter;//Character
	public GameObject StarParticle;//Effect
	void OnMouseDown()//On mouse Down on tissue this function is called
	{
		// Restores full size in case the character was shrunk to 0.5 by an earlier finished task.
		iTween.ScaleTo(Chracter,iTween.Hash("x",1f,"y",1f,"time",1f,"easetype",iTween.EaseType.linear));
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		
		// Keeps the grab point under the finger, so the tissue does not jump to centre itself on
		// the mouse.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(
			new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		gameObject.GetComponent<MeshRenderer>().enabled =true; //Enables The Mesh Render(Visible)
		Box.GetComponent<Animator> ().enabled = false; //Stops The Animation On Tissue Box
		Pointer.SetActive (true);
		Pbar.SetActive (true);//Enables Progress Bar
	}

	void OnMouseUp()//On Mouse Up(Release) this function is called
	{
		// Snaps back to the rest position by the box; the dirt fade and the bar progress are kept,
		// so the next drag resumes them.
		iTween.MoveTo(gameObject,new Vector3(0f,-3.2f,0f),0.2f);
		Box.GetComponent<Animator> ().enabled = true;//Start Tissue Box Animation
		gameObject.GetComponent<MeshRenderer>().enabled =false;//Disables render (Not Visible)
		gameObject.GetComponent<AudioSource>().enabled =false;//Disables Audio
		Pointer.SetActive (false);
	}

	void OnMouseDrag()/*whn Tissue is dragged this function is called */
	{
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;//Changes The Transform Position of Tissue to Drag It

		// Progress only counts while the tissue overlaps the dirt collider; outside it the sound
		// is switched off.
		if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Dirt.GetComponent<BoxCollider> ().bounds)) {
			Pointer.SetActive (false);
			if(!GameManager.Instance.isMute)
				if(!gameObject.GetComponent<AudioSource>().isPlaying)
					gameObject.GetComponent<AudioSource>().enabled =true;//Starts Audio When it Touches The Dirt


			
			// Each overlapping drag frame takes 0.005 alpha off the dirt and adds 0.005 to the
			// bar's y-scale, so starting from alpha 1 it takes about 200 frames to finish.
			if (Dirt.GetComponent<tk2dSprite> ().color.a > 0f) {
				Pbar.transform.GetChild(0).transform.localScale=new Vector3(1f,Pbar.transform.GetChild(0).transform.localScale.y+0.005f,1f);
				Dirt.GetComponent<tk2dSprite> ().color=new Color(1f,1f,1f,Dirt.GetComponent<tk2dSprite> ().color.a-0.005f);
				//Reduces Dirt Sprite's Color Alpha Value
			} else {
				Pbar.SetActive(false);
				Pointer.SetActive (false);
				// The bar is reset to zero so it starts empty when the next tool uses it.
				Pbar.transform.GetChild(0).transform.localScale=new Vector3(1f,0f,1f);
				gameObject.GetComponent<AudioSource>().enabled =false; //Stops Audio
				onComplete();//Task Complete Call

			}
		} else {
			gameObject.GetComponent<AudioSource>().enabled =false;//Stops Audio
	
		}

	}
	/// <summary>
	/// Runs once: the script removes itself at the end, so later drag events no longer reach it.
	/// </summary>
	void onComplete()//Function called on completing the task
	{
		if (GameManager.Instance.isMute) {
			StarParticle.GetComponent<AudioSource> ().enabled = false;
		}
		// Turning it off and on again restarts the particle effect even when it is already active.
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);//Play Sparkle Particle When Task complete
		iTween.ScaleTo(Chracter,iTween.Hash("x",0.5f,"y",0.5f,"time",1f,"easetype",iTween.EaseType.linear));/*ITween:For Effects*/
		iTween.MoveTo (gameObject, iTween.Hash ("x", -8, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (Box, iTween.Hash ("x", -8, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (Picker, iTween.Hash ("x", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
		Destroy (gameObject.GetComponent<DragTissue> ());//Destroy This Script to Stop Functions
	}
}
