/*
 * Sets the object's x scale on Awake to fit the screen's aspect ratio; for example, a 768×1024
 * screen against 320×480 gives 768/(320×1024/480)=1.125.
 */
using UnityEngine;

public class AdjustScreen : MonoBehaviour {
	public float width = 320;
	public float height = 480;
	
	void Awake() {
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;

		float scaleWidth = screenWidth/(width*(screenHeight/height));
		gameObject.transform.localScale = new Vector3(scaleWidth , 1.0f, 1.0f);
	}
}
