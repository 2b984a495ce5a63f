/*
 * Runs a cleaning tool through three drag stages: touch the cotton, dip into the bottle, then rub
 * the cotton-effect area. Each stage enables the next collider, so the order is enforced. The dip
 * plays the Animator for three seconds, after which AfterDip sets IsDone, which changes where a
 * release puts the tool. Rubbing raises the CottonEffect alpha and the bar by 0.01 per frame until
 * the bar is full, then hides the tool and slides NextTool in.
 */
using UnityEngine;

public class PickerDrag : MonoBehaviour {
	public GameObject StarParticles, DetolPoint, Pbar;
	Vector3 ScreenPoint;
	Vector3 Offset;
	public GameObject Cotton;
	public GameObject handPoint;
	public GameObject bottleHandPoint;
	public GameObject Bottel, NextTool,CottonEffect;
	public bool isCleaning, isInjection;
	/// <summary>
	/// isScale keeps release from re-enabling ScaleTo once the dip has begun; IsDone marks the dip
	/// as finished.
	/// </summary>
	private bool isScale, IsDone, isDragging;
	/// <summary>
	/// The hand hint is shown only on the first press.
	/// </summary>
	private bool isHandPointAllowed = true;

	void Start () {
		// The bar starts empty, and the rub stage's completion test counts from there.
		Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, 0, 1);
		iTween.MoveTo (gameObject, iTween.Hash ("x", 1.87f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (Bottel, iTween.Hash ("x", -1.86f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (Cotton, iTween.Hash ("x", -0.02f, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}
	void Update () {
	}
	void OnMouseDown()
	{
		if (IsDone) {
			Pbar.SetActive (true);
		}

		DetolPoint.transform.position = CottonEffect.transform.position;
		// Children 0, 1 and 2 are swapped in as the stages advance; child 2 grows to full size
		// while the tool is held.
		iTween.ScaleTo (gameObject.transform.GetChild(2).gameObject, iTween.Hash ("x", 1f, "y", 1f, "time", 0.2f, "easetype", iTween.EaseType.linear));
		gameObject.GetComponent<ScaleTo> ().enabled = false;
		ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);  
		Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));  
		// The cotton pulses with a ping-pong scale loop to invite contact.
		iTween.ScaleTo(Cotton, iTween.Hash("x", .9f, "y", .9f,"time", .5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));

		if (isHandPointAllowed)
		{
			Debug.Log("Activating hand pointer");
			handPoint.SetActive(true);
			isHandPointAllowed = false;
		}
	}

	void OnMouseUp()
	{
		GetComponent<AudioSource> ().enabled = false;
		// Before the dip, a release returns the tool to x 1.87. After it, the tool goes to x 0,
		// the bar is hidden and DetolPoint is shown again.
		if (IsDone == false) {
			gameObject.transform.position = new Vector3 (1.87f, -4.1f);

			if(isScale == false)
				GetComponent<ScaleTo> ().enabled = true;

			iTween.ScaleTo (gameObject.transform.GetChild(2).gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "time", 0.2f, "easetype", iTween.EaseType.linear));

		}
		if (IsDone == true) {
			iTween.ScaleTo (gameObject.transform.GetChild(2).gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "time", 0.2f, "easetype", iTween.EaseType.linear));
			gameObject.transform.position = new Vector3 (0f, -4.1f);
			Pbar.SetActive (false);
			DetolPoint.SetActive (true);
			GetComponent<ScaleTo> ().enabled = true;
		}
	}

	void OnMouseDrag()
	{
		// isDragging is set while the tool dips in the bottle, so the dip is not started again.
		if (isDragging)
			return;

		Vector3 curScreenPoint=new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);  
		Vector3 curPosition=Camera.main.ScreenToWorldPoint(curScreenPoint)+Offset;  
		transform.position=curPosition;

		// The enabled check makes this fire once: it disables and hides the cotton, moves the hint
		// to the bottle and enables the bottle's collider.
		if (GetComponent<BoxCollider> ().bounds.Intersects (Cotton.GetComponent<BoxCollider> ().bounds) && Cotton.GetComponent<BoxCollider>().enabled)
		{
			transform.GetChild (0).gameObject.SetActive (false);
			transform.GetChild (1).gameObject.SetActive (true);
			Cotton.GetComponent<BoxCollider> ().enabled = false;
			Cotton.SetActive (false);

			Debug.Log("Deactivating hand pointer");
			handPoint.SetActive(false);
			bottleHandPoint.SetActive(true);

			Bottel.GetComponent<BoxCollider> ().enabled = true;
		}

		// The bottle collider is enabled only by the cotton step, so dipping cannot come first.
		if (GetComponent<BoxCollider> ().bounds.Intersects (Bottel.GetComponent<BoxCollider> ().bounds) && Bottel.GetComponent<BoxCollider> ().enabled)
		{
			isScale = true;
			isDragging = true;
			GetComponent<Animator> ().enabled = true;
			GetComponent<ScaleTo>().enabled=false;

			bottleHandPoint.SetActive(false);

			// The Animator plays the dip; AfterDip ends it after three seconds.
			Invoke("AfterDip",3.0f);
		}

		//Cotton Effect
		if (GetComponent<BoxCollider> ().bounds.Intersects (CottonEffect.GetComponent<BoxCollider> ().bounds) && CottonEffect.GetComponent<BoxCollider> ().enabled)
		{
			GetComponent<AudioSource> ().enabled = true;
			DetolPoint.SetActive (false);
			Debug.Log ("HIII");
			CottonEffect.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, CottonEffect.GetComponent<tk2dSprite> ().color.a + .01f);
			Pbar.transform.GetChild (0).transform.localScale = new Vector3 (1, Pbar.transform.GetChild (0).transform.localScale.y + .01f, 1);
			// The test is true once y reaches 0.99, which is about 99 rubbing frames from an empty
			// bar at 0.01 per frame.
			if (Mathf.FloorToInt (Pbar.transform.GetChild (0).transform.localScale.y + .01f) == 1) {
				StarParticles.SetActive (true);
				gameObject.SetActive (false);
				Pbar.SetActive (false);
				Pbar.transform.GetChild (0).transform.localScale = new Vector3 (1, 0, 1);
				
				iTween.MoveTo (NextTool, iTween.Hash ("x", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
			}
		}

	}
	
	/// <summary>
	/// Called by Invoke three seconds after the dip starts. It shows child 2 and hides the cotton
	/// and bottle. It also resets the rotation at once, parks the tool at x 0 and enables the
	/// CottonEffect collider so the rub stage can begin.
	/// </summary>
	public void AfterDip()
	{
		IsDone = true;
		isDragging = false;
		gameObject.GetComponent<Animator> ().enabled = false;
		transform.GetChild (1).gameObject.SetActive (false);
		transform.GetChild (2).gameObject.SetActive (true);
		Cotton.SetActive (false);
		Bottel.SetActive (false);
		Bottel.GetComponent<BoxCollider> ().enabled = false;
		iTween.RotateTo (gameObject, iTween.Hash ("z", 0, "time", 0, "easetype", iTween.EaseType.linear));
		gameObject.transform.position = new Vector3 (0f, -4.1f);
		GetComponent<ScaleTo> ().enabled = true;
		
		Pbar.SetActive (true);
		DetolPoint.SetActive (true);
		CottonEffect.GetComponent<BoxCollider> ().enabled = true;

	}
}
