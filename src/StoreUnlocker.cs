/*
 * A slide-to-unlock handle. Dragging moves it along x between startX and endX, and past 90% of the
 * way it starts the store unlock once. On release, Update springs it back; Update is enabled only
 * then and turns itself off when the handle is home.
 */
using UnityEngine;

public class StoreUnlocker : Touchable
{
	private Transform tf;
	
	public Camera mainCam;
	
	public float startX, endX;
	
	float length;
	
	private bool unlockTriggered;

	public StorePage control;


	void Awake ()
	{
		tf = this.transform;
		length = endX - startX;
		// Update stays off until a touch is released, so the handle doesn't move on its own at
		// start.
		this.enabled = false;	
	}
	
	void Update ()
	{
		float progress = (tf.localPosition.x - startX) / length;
		
		if (progress <= 0.01f) {
			this.enabled = false;
			tf.SetLocalPositionX(startX);
			return;
		}
		
		// Each frame keeps 90% of the offset, so progress 0.5 becomes 0.45, then 0.405, until it
		// reaches 0.01 or less and the handle snaps to startX.
		tf.SetLocalPositionX(startX + length * progress * 0.9f);
	}
	
	public override void OnTouchDown ()
	{
		this.enabled = false;	
	}
	
	public override void OnTouchDrag ()
	{
		Vector3 input = mainCam.ScreenToWorldPoint(Input.mousePosition);
		float x = Mathf.Clamp(input.x, startX, endX);
		tf.SetLocalPositionX(x);
		
		var progress = (x - startX) / length;
		if (progress > 0.9f && !unlockTriggered) {
			TriggerUnlock();	
		}
	}
	
	public override void OnTouchUp ()
	{
		if (!unlockTriggered) {
			this.enabled = true;
		}
	}

	void TriggerUnlock ()
	{
		unlockTriggered = true;
		// The flag blocks another trigger until ResetUnlock, given to Reinvoke with 3.0f, clears
		// it and restarts the spring-back.
		this.Reinvoke(ResetUnlock, 3.0f);
		control.UnlockAction (); 
	}
	
	void ResetUnlock ()
	{
		unlockTriggered = false;
		this.enabled = true;
	}
}
