using UnityEngine;

/// <summary>
/// Swings the sprite alpha between about 0.01 and 0.99, moving by Speed each frame, so the speed
/// depends on the frame rate.
/// </summary>
public class FadeinOut : MonoBehaviour {
private	bool isFadein = true;//Enables When Alpha Color to be Decreased
private bool isFadeOut;//Enables When Alpha Color to be Increased
public float Speed;//Speed For Color Increasing Or Decreasing

	// Use this for initialization
	void Start () {
	

	}
	
	// Update is called once per frame
	void Update () {
		// At Speed 0.02, going from 1 down to below 0.01 takes about 50 frames.
		if (isFadein) {//Assigning
			gameObject.GetComponent<tk2dSprite> ().color = new Color (gameObject.GetComponent<tk2dSprite> ().color.r, gameObject.GetComponent<tk2dSprite> ().color.g, gameObject.GetComponent<tk2dSprite> ().color.b, gameObject.GetComponent<tk2dSprite> ().color.a-Speed);
			// Alpha can go past 0 or 1 by up to Speed before the direction turns around.
			if (gameObject.GetComponent<tk2dSprite> ().color.a < 0.01) {//When Alpha is Zero Then Alpha Change started to be Increased
				isFadein = false;
				isFadeOut = true;
			}
		}
		// This is a separate if, so on the frame the direction flips, the change is undone in that
		// same frame.
		if (isFadeOut) {//Assigning
			gameObject.GetComponent<tk2dSprite> ().color = new Color (gameObject.GetComponent<tk2dSprite> ().color.r, gameObject.GetComponent<tk2dSprite> ().color.g, gameObject.GetComponent<tk2dSprite> ().color.b, gameObject.GetComponent<tk2dSprite> ().color.a+Speed);
			if (gameObject.GetComponent<tk2dSprite> ().color.a >0.99) {//When Alpha Reaches One Then Alpha Change Started to be Decreased
				isFadein = true;
				isFadeOut = false;
			}
		}
	}
}
