using UnityEngine;

/// <summary>
/// Drops the object from y = 7 to where it was placed in the scene, then pulses its scale forever.
/// </summary>
public class DropDownThenAnnimate : MonoBehaviour {
	private Vector3 StartPosition;//For storing Original Position
	void Start () {
	
		StartPosition = gameObject.transform.position;//Storing the Values to assign the Original Position
		// z is forced to 0, so any z set in the scene is lost.
		gameObject.transform.position= new Vector3(StartPosition.x,7f,0f);//Initial Position Were the Object Will Start

		iTween.MoveTo(gameObject,iTween.Hash("x",StartPosition.x,"y",StartPosition.y,"time",0.7f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","ScalingObject"));//iTween: This Plugin is used for Realtime Animation

	}
	public void ScalingObject() //This function is called iteween complete
	{
		// Ping-pongs between 0.9 and the starting scale, repeating until the object is destroyed.
		iTween.ScaleTo(gameObject,iTween.Hash("x",0.9f,"y",0.9f,"time",1f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));//Scaling Animation Using Iteween
	}
	void Update () {
	
	}
}
