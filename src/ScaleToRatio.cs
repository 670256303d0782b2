/*
 * Scales the object once by the screen aspect relative to 16:9. On a 4:3 screen the scale is 1.333
 * / 1.778 = 0.75.
 */
using UnityEngine;

[AddComponentMenu("Camera/Scale To Device Ratio")]
public class ScaleToRatio: MonoBehaviour
{
	void Start ()
	{
		transform.localScale *= Device.ScreenAspectRaw/1.7777778f;
	}
}
