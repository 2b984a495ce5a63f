using UnityEngine;

/// <summary>
/// The first child's x-scale grows to 1 over 3 seconds, and then the loading screen hides itself.
/// </summary>
public class LoadingScreen : MonoBehaviour {
	public bool isInter;


	void Start () {
		iTween.ScaleTo(gameObject.transform.GetChild(0).gameObject,iTween.Hash("x",1,"time",3f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","SetLoadingFalse"));
		// This calls CallAds after 0.5 seconds, which shows an interstitial when isInter is set.
		Invoke ("CallAds", 0.5f);
	}

	public void CallAds()//The ads function
	{
		if (isInter)
			AdsCalling.Instance.ShowInterstitial ();
	}

	public void SetLoadingFalse()//This function is called once iTween is complete
	{
		gameObject.SetActive (false);		

	}
}
