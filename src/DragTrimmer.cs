using UnityEngine;
/// <summary>
/// The trimmer is finished by touching every mask child; each touched child is made visible, and
/// the count is checked against a fixed total.
/// </summary>
[RequireComponent(typeof(BoxCollider))]//Required Box Collider
public class DragTrimmer : MonoBehaviour {
	
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Soap;//To Appear after Trimming
	public GameObject TrimmerCollider;//Colldier Atached to trimmer
	public GameObject Hairs;//Hairs
	public GameObject Mask;//Mask For Hairs to be disabled
	public GameObject Chracter;//Character
	public GameObject StarParticle;//Effect
	public GameObject Pointer;//For Hints
	public GameObject TrimmerParticle;//Particle Effect
	int count;

	void OnMouseDown()
	{
		Pointer.SetActive (true);//Enables Hints

		// Raises the hairs' sorting order while the trimmer is held; nothing here lowers it again.
		Hairs.GetComponent<tk2dSprite> ().SortingOrder = 26;//Changes Order in Layer

		if(!GameManager.Instance.isMute)
		gameObject.GetComponent<AudioSource>().enabled =true;//Start Audio

		iTween.RotateTo(gameObject,iTween.Hash("z",0f,"time",0.2f));//Rotating Animation

		iTween.ScaleTo(Chracter,iTween.Hash("x",1f,"y",1f,"time",1f,"easetype",iTween.EaseType.linear));/*ITween:For Effects*/

		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(
			new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

		gameObject.GetComponent<Animator> ().enabled = false;//Stops Animation for trimmer
	}

	void OnMouseUp()//On Mouse Up (Release Screen)
	{
		Pointer.SetActive (false);//Disable Hints

		gameObject.GetComponent<AudioSource>().enabled =false;/*Stops Audio*/

		// Tilts back to 52 degrees at rest; OnMouseDown straightens it to 0 while held.
		iTween.RotateTo(gameObject,iTween.Hash("z",52f,"time",0.2f));/*Rotating Animation*/

		iTween.MoveTo(gameObject,new Vector3(0f,-4.28f,0f),0.2f);/*Moves to Original Possition*/

		gameObject.GetComponent<Animator> ().enabled = true;/*Start Animation for trimmer*/

		TrimmerParticle.SetActive (false);//Disable Particle Effect for trimmer


	}

	void OnMouseDrag()/* whwn Trimmer Is Dragged this function is called*/
	{
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;/*Changes The Transform Position of Trimmer to Drag It*/

		// Only the trimmer's own collider is tested, not the one on this object. At most one child
		// is revealed per frame because of the break.
		for (int i = 0; i < Mask.transform.childCount; i++) {/*For Loop For Mask*/
			if (Mask.transform.GetChild (i).GetComponent<MeshRenderer> ().enabled == false) {
				/*if Mask Child is Disabled Then Start The Process for enabling them*/

				if (TrimmerCollider.GetComponent<BoxCollider> ().bounds.Intersects (Mask.transform.GetChild (i).GetComponent<BoxCollider> ().bounds)) {
					Pointer.SetActive (false);//For Hint
					Mask.transform.GetChild (i).GetComponent<MeshRenderer> ().enabled = true;//Enables Mesh Renderer of the Mask Child So It Becomes Visible
					// Each child is counted once, because only children whose renderer is still
					// off are tested.
					count++;//Increases Count wnen Each Child is Enabled
					break;//To come Out Off For Loop
				}
			}
		}

		// Exact match: the mask must have 22 children, or completion never fires.
		if (count == 22) /*Check if all mask child is enabled*/
		{
			Pointer.SetActive (false);
			onComplete ();//Calls On Complete
		}

	}
	void Update()
	{/*Effect Start Trigger*/
		// The particle shows only inside the box x in (-0.7, 1.5), y in (-1.29, -0.7); at any
		// other position it is hidden.
		if (transform.position.x < 1.5f) {
		
			if (transform.position.x > -0.7f) {
			
				if (transform.position.y > -1.29f) {
				
					if (transform.position.y < -0.7f) {
					
						TrimmerParticle.SetActive (true);/*Shows Particle Effect*/

					} else
						TrimmerParticle.SetActive (false);/*disable Particle Effect*/
				} else
					TrimmerParticle.SetActive (false);/*disable Particle Effect*/
		
			} else
				TrimmerParticle.SetActive (false);/*disable Particle Effect*/


		} else
			TrimmerParticle.SetActive (false);/*disable Particle Effect*/
	}
	void onComplete()//Function Called Once Trimming Done
	{
		TrimmerParticle.SetActive (false);//Disable Particle Effect
		if (GameManager.Instance.isMute) {//Checks if Audio is in Mute Condition
			StarParticle.GetComponent<AudioSource> ().enabled = false;/*Stop Audio If So*/
		}
		// Stops the trimmer sound now, because OnMouseUp no longer reaches the script once it is
		// destroyed.
		gameObject.GetComponent<AudioSource> ().enabled = false;/*Stop Audio*/
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);/*Play Sparkle Particle When Task Compelete*/
		iTween.ScaleTo(Chracter,iTween.Hash("x",0.5f,"y",0.5f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo (gameObject, iTween.Hash ("x", -8, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (Soap, iTween.Hash ("x", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
		Destroy (gameObject.GetComponent<DragTrimmer> ());//Destroy This Script to Stop Functions
	}
}
