/*
 * Sets this camera's viewport to the screen rectangle covered by target's renderer bounds as
 * mainCamera sees them. Awake does this once and turns tracking off.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]

public class CameraRectAdjuster : MonoBehaviour
{
	public Camera mainCamera;
	public GameObject target;
	public bool trackEnabled = true;
	
	void Awake()
	{
		trackEnabled = false;
		TrackPos();
	}
	
	void Update()
	{
		if(trackEnabled)
			TrackPos();
	}
	
	public void TrackPos()
	{
		Vector3 boundMin = mainCamera.WorldToScreenPoint(target.renderer.bounds.min);
		Vector3 boundMax = mainCamera.WorldToScreenPoint(target.renderer.bounds.max);
		
		// Pixels become viewport fractions: bounds from x 200 to 600 on an 800-wide screen give x
		// 0.25 and width 0.5.
		float rectX = boundMin.x / Screen.width;
		float rectY = boundMin.y / Screen.height;
		
		float rectWidth = (boundMax.x - boundMin.x) / Screen.width;
		float rectHeight = (boundMax.y - boundMin.y) / Screen.height;
		
		camera.rect = new Rect(rectX, rectY, rectWidth, rectHeight);	
	}
}
