/*
 * Pulses the object's scale on every frame, first shrinking until y reaches ScaleDown, then
 * growing until x reaches ScaleUp, and repeating.
 */
using UnityEngine;

public class ScaleTo : MonoBehaviour {

	private bool isScalein = true;
	private bool isScaleOut;
	public float ScaleUp;
	public float ScaleDown;
	public float Speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (isScalein) {
			// Speed is applied per frame rather than per second, so the pulse rate follows the
			// frame rate. z is forced to 0.
			gameObject.transform.localScale = new Vector3 (gameObject.transform.localScale.x - Speed, gameObject.transform.localScale.y - Speed, 0f);
			if (gameObject.transform.localScale.y <= ScaleDown) {
				isScalein = false;
				isScaleOut = true;
			}
		}
		if (isScaleOut) {
			gameObject.transform.localScale = new Vector3 (gameObject.transform.localScale.x + Speed, gameObject.transform.localScale.y + Speed, 0f);
			if (gameObject.transform.localScale.x >= ScaleUp) {
				isScalein = true;
				isScaleOut = false;
			}
		}
	}
}
