/*
 * Touch steering slider holding a value from −1 to 1. Dragging sets the value from the touch's x
 * along the track, and after release it eases back to 0, with the indicator and wheel redrawn from
 * it.
 */
using UnityEngine;
public class SteeringSlider : MultiTouchable
{
	public float startX;
	public float endX;
	private float length;
	private float halfLength;
	public float currentPosition;
	public Transform indicator;
	public Camera mainCam;
	private bool isHeld;
	public Transform wheel;
	private void Awake()
	{
		this.length = this.endX - this.startX;
		this.halfLength = this.length / 2f;
	}
	private void Start()
	{
		this.Refresh();
	}
	private void Refresh()
	{
		this.indicator.SetLocalPositionX(this.halfLength + this.currentPosition * this.halfLength + this.startX);
		this.wheel.SetLocalEulerZ(-this.currentPosition * 135f);
	}
	private void Update()
	{
		if (!this.isHeld)
		{
			if (Mathf.Abs(this.currentPosition) > 0.005f)
			{
				// Loses 10% per frame until within 0.005 of zero, then snaps to 0 and disables
				// Update until the next touch.
				this.currentPosition *= 0.9f;
			}
			else
			{
				this.currentPosition = 0f;
				base.enabled = false;
			}
			this.Refresh();
		}
	}
	public override void OnTouchDown(Vector2 position)
	{
		this.isHeld = true;
		base.enabled = true;
	}
	public override void OnTouchDrag(Vector2 touchPoint)
	{
		Vector3 localTouch = this.indicator.parent.InverseTransformPoint(this.mainCam.ScreenToWorldPoint(touchPoint));
		// Maps startX to −1 and endX to 1: with startX −1 and endX 1, a touch at x 0.5 gives 0.5
		// before clamping.
		this.currentPosition = (localTouch.x - this.startX - this.halfLength) / this.length * 2f;
		if (this.currentPosition > 1f)
		{
			this.currentPosition = 1f;
		}
		else if (this.currentPosition < -1f)
		{
			this.currentPosition = -1f;
		}
		this.Refresh();
	}
	public override void OnTouchUp()
	{
		this.isHeld = false;
	}
	public void Disable()
	{
		base.gameObject.SetActive(false);
	}
}
