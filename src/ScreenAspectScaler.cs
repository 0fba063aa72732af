/*
 * On Start, multiplies the x scale by the screen aspect over the design aspect; a 4:3 design on a
 * 16:9 screen gives 1.333.
 */
using UnityEngine;

public class ScreenAspectScaler : MonoBehaviour {

	public int originalWidth;
	public int originalHeight;

	void Start () {
		Vector3 oldScale = transform.localScale;
		float xScale = (float)Screen.width / (float)Screen.height;
		xScale /= ((float)originalWidth / (float)originalHeight);
		oldScale.x *= xScale;
		transform.localScale = oldScale;
	}

}
