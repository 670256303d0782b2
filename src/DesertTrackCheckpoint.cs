/*
 * Shows a checkpoint ring that tweens in when the checkpoint is activated and out when it is
 * deactivated, then settles its visibility in FadeFinished. While enabled, the ring turns with the
 * camera and spins.
 */
using UnityEngine;

public class DesertTrackCheckpoint : TrackCheckpoint
{
	public Renderer ring;
	Transform ringTransform;
	Transform camTransform;
	
	public Axis axis;
	public bool reverseFace;
	public Vector3 axisVector;
	
	float rotationAngle;
	public float yRotationAngle;
	
	Vector3 initialScale;

	void Start()
	{
		if(!activated) 
		{
			enabled = false;
			ring.enabled = false;
		}
		
		camTransform = MainCam.Get().transform;
		
		ringTransform = ring.transform;
		initialScale = ringTransform.localScale;
	}
	
	/// <summary>
	/// If this runs before Start has cached ringTransform, only the base state changes, and Start
	/// later reads activated to decide visibility.
	/// </summary>
	public override void ToggleActive(bool enable)
	{
		base.ToggleActive(enable);
	
		//only if ringTransform is assigned
		if(ringTransform)
		{
			//wait if scaling up
			if(enable)
			{
				//enable some components
				enabled = ring.enabled = true;
			
				ring.material.SetAlpha(0);
				
				ringTransform.localScale = initialScale * 1.3f;

				iTween.ScaleTo(ring.gameObject, initialScale, 0.5f);
				iTween.FadeTo(ring.gameObject, 1f, 1);
				
				this.Reinvoke(FadeFinished, 1.5f);
			}
			//wait if scaling down
			else
			{

				iTween.ScaleTo(ring.gameObject, initialScale * 1.3f, 1.5f);
				iTween.FadeTo(ring.gameObject, 0f, 1.5f);

				this.Reinvoke(FadeFinished, 1.5f);
			}
		}
	}
	
	void FadeFinished()
	{
		// This reads activated when it fires, so the latest toggle decides whether the ring ends
		// visible.
		bool nextActive = activated;
		ring.enabled = nextActive;
		enabled = nextActive;		
		//disable if desired state is inactive
	}
	
	void Update()
	{		
		yRotationAngle = camTransform.eulerAngles.y + 90;
		
		// Spin speed is 40 degrees per second times num, e.g. 80 for checkpoint number 2.
		rotationAngle += Time.deltaTime * 40 * num;
		ringTransform.eulerAngles = new Vector3(rotationAngle, yRotationAngle, 0);
	}
	
	public enum Axis
	{
		up,
		down,
		left,
		right,
		forward,
		back
	}
}
