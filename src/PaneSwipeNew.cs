/*
 * Runs a horizontal carousel of panes that the player drags with mouse or touch and that snaps to
 * whole pane positions. All layout derives from actualPosition: pane i sits at x = xPosVal *
 * (actualPosition + i), so 0 puts the first pane at x 0 and -k puts pane k there, and each method
 * re-places the panes and the optional overlay from it. OnMouseDown records the press, OnMouseDrag
 * moves the position with the pointer, and OnMouseUp picks a target and starts SetAtNearest, which
 * steps toward it across repeated coroutine runs. SetAtNumberInstant jumps to a pane and
 * SetAtNumberCall animates there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PaneSwipeNew : MonoBehaviour
{
	/// <summary>
	/// Chooses what SetAtNearest does once a snap ends: StageSelect rewrites the tier label and
	/// SeasonSelect may start the landed pane's shine.
	/// </summary>
	public enum CurrScreen
	{
		SeasonSelect = 0,
		StageSelect = 1,
		CarSelect = 2,
	}

	/// <summary>
	/// Local x distance between neighbouring panes; xSpeedVal divides each drag step, so a larger
	/// value makes the panes follow the pointer more slowly.
	/// </summary>
	public float xPosVal = 554;
	public float xSpeedVal = 2.45f;
	public Transform[] panes;
	public Transform[] descriptions;
	public GameObject shine;
	/// <summary>
	/// Amount actualPosition moves on each snap step; with the default 0.05, moving one pane takes
	/// about 20 steps.
	/// </summary>
	public float setAtNearestSpeed = 0.05f;
	public float waitTime = 0.00001f;
	/// <summary>
	/// Once actualPosition is within this distance of the target, the snap coroutines stop stepping
	/// and set it exactly.
	/// </summary>
	float seAtNearestPrecision = 0.05f;
	/// <summary>
	/// Depth per pane of distance from position 0, clamped to 0.3: a pane at offset 0 gets z 0, and
	/// one at offset 1 gets 0.4, clamped to 0.3.
	/// </summary>
	float zCoordParam = 0.4f;
	/// <summary>
	/// Net drag, in pane units, past which a release moves on to the next pane instead of rounding
	/// to the nearest.
	/// </summary>
	float swipePosChangeOffset = 0.1f;
	
	
	/// <summary>
	/// Carousel offset in pane units; at rest it is a whole number from 0 (first pane) down to
	/// -(panes.Length - 1).
	/// </summary>
	public float actualPosition = 0f;
	float startPosition;
	
	public GameObject movingOverlay; 
	float posDif;
	/// <summary>
	/// posDifStart is actualPosition at press; OnMouseUp compares it with the release position to
	/// get posDif.
	/// </summary>
	float posDifStart;
	public float movingOverlayOffset;
	public float movingOverlayDistance;
	
	public bool isMoving;
	/// <summary>
	/// Static, so shared by every instance: while true, SetAtNumberCall ignores further calls until
	/// SetAtNumber reaches its target.
	/// </summary>
	static bool autoSetEnabled = false;
	
	public TextMesh tierNameLabel;
	bool setRatioOnce;
	
	/// <summary>
	/// Set on each press and cleared when the snap ends, so a press triggers at most one shine.
	/// </summary>
	public bool canShine;
	
	public CurrScreen currScreen;
	float time;
	
	public float ActualPosition 
	{
		get
		{
			return actualPosition;
		}
		set
		{
			actualPosition = value;
		}
	}

	void Awake()
	{
		Init();
	}
	
	public void Init()
	{
		if (Device.ScreenAspect == ScreenRatio.Ratio169 || Device.ScreenAspect == ScreenRatio.Ratio1610) {
			if (!setRatioOnce) {
				setRatioOnce = true;
				xPosVal *= 1;
			}
		}
		actualPosition = 0;
		float newZcoord = 0;
		float alphaVal = 0;
		for (int i = 0; i < panes.Length; i++) {
			newZcoord = Mathf.Clamp(Mathf.Abs (zCoordParam * (actualPosition + i)), 0, 0.3f);
			panes[i].localPosition = new Vector3(xPosVal * (actualPosition + i), 0f, newZcoord);
			alphaVal = 1 - Mathf.Abs (zCoordParam * (actualPosition + i) / 0.4f);
		}
		if (movingOverlay != null) {
			// Overlay x is movingOverlayOffset - actualPosition * movingOverlayDistance, so moving
			// to pane k shifts it right by k distances.
			movingOverlay.transform.localPosition = new Vector3(movingOverlayOffset + -actualPosition * movingOverlayDistance,
			                                                    movingOverlay.transform.localPosition.y,
			                                                    movingOverlay.transform.localPosition.z);
		}
	}
	void OnMouseDown()
	{
		// Halts a snap still running from the last release so it stops moving actualPosition
		// during the drag; this works because that coroutine is started by name.
		StopCoroutine("SetAtNearest");
		time = Time.time;
		// Pointer x in viewport units (0 to 1) times panes.Length, negated, so the next drag event
		// can add its new reading to get the movement since this one.
		startPosition = -Camera.main.ScreenToViewportPoint(Input.mousePosition).x * panes.Length;
		isMoving = true;
		posDifStart = actualPosition;
		canShine = true;
	}

	void OnMouseDrag()
	{	
		// Adds the pointer movement since the last event, divided by xSpeedVal: with 4 panes and
		// xSpeedVal 2.45, moving left by a tenth of the screen gives (-0.1 * 4) / 2.45, about
		// -0.16, bringing later panes in.
		actualPosition += (startPosition + Camera.main.ScreenToViewportPoint(Input.mousePosition).x * panes.Length) / (xSpeedVal);
		if (actualPosition > xPosVal) {
			actualPosition = xPosVal;
		} else if (actualPosition < -panes.Length) {
			actualPosition = -panes.Length;
		}
		// Caps the pull to the right at one pane past the first.
		if (actualPosition > 1)
			actualPosition = 1;
		// Re-samples the pointer so the next drag event adds only its own movement.
		startPosition = -Camera.main.ScreenToViewportPoint(Input.mousePosition).x * panes.Length;
		float newZcoord = 0;
		float alphaVal = 0;
		for (int i = 0; i < panes.Length; i++) {
			newZcoord = Mathf.Clamp(Mathf.Abs (zCoordParam * (actualPosition + i)), 0, 0.3f);
			panes[i].localPosition = new Vector3(xPosVal * (actualPosition + i), 0f, newZcoord);
			alphaVal = 1 - Mathf.Abs (zCoordParam * (actualPosition + i) / 0.4f);
		}
		if (movingOverlay != null) {
			movingOverlay.transform.localPosition = new Vector3(movingOverlayOffset + -actualPosition * movingOverlayDistance,
			                                                    movingOverlay.transform.localPosition.y,
			                                                    movingOverlay.transform.localPosition.z);
			// Keeps the overlay between movingOverlayOffset and xMax, which allows (panes.Length -
			// 1) steps of the overlay's own x scale.
			if (movingOverlay.transform.localPosition.x < movingOverlayOffset) {
				movingOverlay.transform.localPosition = new Vector3(movingOverlayOffset,
				                                                       movingOverlay.transform.localPosition.y,
				                                                       movingOverlay.transform.localPosition.z);
			}
			float xMax = movingOverlayOffset + (panes.Length - 1) * movingOverlay.transform.localScale.x;
			if (movingOverlay.transform.localPosition.x > xMax) {
				movingOverlay.transform.localPosition = new Vector3(xMax,
				                                                       movingOverlay.transform.localPosition.y,
				                                                       movingOverlay.transform.localPosition.z);
			}
		}
	}
	
	public void OnMouseUp()
	{
		// posDif is positive when the drag moved toward later panes. Past 0.1 that way the target
		// is the floor, past 0.1 the other way the ceiling, otherwise the nearest whole number:
		// from 0, releasing at -0.15 floors to -1, the next pane, while releasing at -0.05 rounds
		// back to 0.
		posDif = posDifStart - actualPosition;
		float dif = Mathf.Abs(posDifStart - actualPosition);
		int setPosition = Mathf.RoundToInt(actualPosition);
		if (posDif > swipePosChangeOffset) {
			setPosition = Mathf.FloorToInt(actualPosition);
		} else if (posDif < -swipePosChangeOffset) {
			setPosition = Mathf.CeilToInt(actualPosition);
		}
		// Clamps the target into the range 0 to -(panes.Length - 1).
		if (setPosition > 0) {
			setPosition = 0;
		}
		if (setPosition < -(panes.Length - 1))
		{
			setPosition = -(panes.Length - 1);	
		}
		
		// Started by name so that OnMouseDown can stop it with StopCoroutine("SetAtNearest").
		StartCoroutine("SetAtNearest", setPosition);
	}
	
	/// <summary>
	/// Each run moves one step toward setPosition, waits, then starts a fresh copy of itself
	/// instead of looping; every run, including the last, lays out the panes and overlay from the
	/// new position.
	/// </summary>
	public IEnumerator SetAtNearest(int setPosition)
	{
		float newZcoord = 0;
		if (actualPosition - setPosition > seAtNearestPrecision) {
			actualPosition -= setAtNearestSpeed;
			yield return new WaitForSeconds(waitTime);
			StartCoroutine("SetAtNearest", setPosition);
		} else if (actualPosition - setPosition < -seAtNearestPrecision) {
			actualPosition += setAtNearestSpeed;
			yield return new WaitForSeconds(waitTime);
			StartCoroutine("SetAtNearest", setPosition);
		} else {
			actualPosition = setPosition;
			isMoving = false;
			// Tier number is |actualPosition - 1|: position 0 shows Tier 1 and position -2 shows
			// Tier 3.
			if (currScreen == CurrScreen.StageSelect)
				tierNameLabel.text = "Tier " + System.Math.Abs(actualPosition - 1);
			if (canShine)
			{
				if (currScreen == CurrScreen.SeasonSelect && panes[Mathf.Abs(setPosition)].GetComponentInChildren<ItemShine>() != null)
				{
					panes[Mathf.Abs(setPosition)].GetComponentInChildren<ItemShine>().StartShining();
				}
				canShine = false;
			}
		}
		
		for (int i = 0; i < panes.Length; i++)
		{	
			newZcoord = Mathf.Clamp(Mathf.Abs (zCoordParam * (actualPosition + i)), 0, 0.3f);
			panes[i].localPosition = new Vector3(xPosVal * (actualPosition + i), 0f, newZcoord);
			float alphaVal = 1 - Mathf.Abs (zCoordParam * (actualPosition + i) / 0.4f);
		}
		if (movingOverlay != null) {
			movingOverlay.transform.localPosition = new Vector3(movingOverlayOffset + -actualPosition * movingOverlayDistance,
			                                                    movingOverlay.transform.localPosition.y,
			                                                    movingOverlay.transform.localPosition.z);
			if (movingOverlay.transform.localPosition.x < movingOverlayOffset) {
				movingOverlay.transform.localPosition = new Vector3(movingOverlayOffset,
				                                                       movingOverlay.transform.localPosition.y,
				                                                       movingOverlay.transform.localPosition.z);
			}
			float xMax = movingOverlayOffset + (panes.Length - 1) * movingOverlay.transform.localScale.x;
			if (movingOverlay.transform.localPosition.x > xMax) {
				movingOverlay.transform.localPosition = new Vector3(xMax,
				                                                       movingOverlay.transform.localPosition.y,
				                                                       movingOverlay.transform.localPosition.z);
			}
		}
	}

	/// <summary>
	/// The sign of index is dropped, so 2 and -2 both move to pane 2; the value is not clamped to
	/// the pane count.
	/// </summary>
	public void SetAtNumberInstant(int index)
	{
		float newZcoord = 0;
		index = Mathf.Abs(index) * -1;
		actualPosition = index;
		
		for (int i = 0; i < panes.Length; i++) {
			newZcoord = Mathf.Clamp(Mathf.Abs (zCoordParam * (actualPosition + i)), 0, 0.3f);
			panes[i].localPosition = new Vector3(xPosVal * (actualPosition + i), 0f, newZcoord);
		}
		if (movingOverlay != null) {
			movingOverlay.transform.localPosition = new Vector3(movingOverlayOffset + -actualPosition * movingOverlayDistance,
			                                                    movingOverlay.transform.localPosition.y,
			                                                    movingOverlay.transform.localPosition.z);
			if (movingOverlay.transform.localPosition.x < movingOverlayOffset) {
				movingOverlay.transform.localPosition = new Vector3(movingOverlayOffset,
				                                                       movingOverlay.transform.localPosition.y,
				                                                       movingOverlay.transform.localPosition.z);
			}
			float xMax = movingOverlayOffset + (panes.Length - 1) * movingOverlay.transform.localScale.x;
			if (movingOverlay.transform.localPosition.x > xMax) {
				movingOverlay.transform.localPosition = new Vector3(xMax,
				                                                       movingOverlay.transform.localPosition.y,
				                                                       movingOverlay.transform.localPosition.z);
			}
		}
	}
	
	public void SetAtNumberCall(int index)
	{
		// Drops the request while a move is under way; the flag is cleared only when SetAtNumber
		// reaches its target.
		if (autoSetEnabled)
			return;
		autoSetEnabled = true;
		StopCoroutine("SetAtNumber");
		StartCoroutine(SetAtNumber(index));
	}
	
	/// <summary>
	/// Steps like SetAtNearest but leaves isMoving, the tier label and the shine alone, and clears
	/// autoSetEnabled on arrival.
	/// </summary>
	IEnumerator SetAtNumber(int index)
	{
		float newZcoord = 0;
		index = Mathf.Abs(index) * -1;
		if (actualPosition - index > seAtNearestPrecision) {
			actualPosition -= setAtNearestSpeed;
			yield return new WaitForSeconds(waitTime);
			StartCoroutine(SetAtNumber(index));
		} else if (actualPosition - index < -seAtNearestPrecision) {
			actualPosition += setAtNearestSpeed;
			yield return new WaitForSeconds(waitTime);
			StartCoroutine(SetAtNumber(index));
		} else {
			actualPosition = index;
			autoSetEnabled = false;
		}
		
		for (int i = 0; i < panes.Length; i++)
		{
			newZcoord = Mathf.Clamp(Mathf.Abs (zCoordParam * (actualPosition + i)), 0, 0.3f);
			panes[i].localPosition = new Vector3(xPosVal * (actualPosition + i), 0f, newZcoord);
		}
		if (movingOverlay != null) {
			movingOverlay.transform.localPosition = new Vector3(movingOverlayOffset + -actualPosition * movingOverlayDistance,
			                                                    movingOverlay.transform.localPosition.y,
			                                                    movingOverlay.transform.localPosition.z);
			if (movingOverlay.transform.localPosition.x < movingOverlayOffset) {
				movingOverlay.transform.localPosition = new Vector3(movingOverlayOffset,
				                                                       movingOverlay.transform.localPosition.y,
				                                                       movingOverlay.transform.localPosition.z);
			}
			float xMax = movingOverlayOffset + (panes.Length - 1) * movingOverlay.transform.localScale.x;
			if (movingOverlay.transform.localPosition.x > xMax) {
				movingOverlay.transform.localPosition = new Vector3(xMax,
				                                                       movingOverlay.transform.localPosition.y,
				                                                       movingOverlay.transform.localPosition.z);
			}
		}
		yield return null;
	}

	/// <summary>
	/// The touch handlers forward to the mouse handlers, so both inputs share one drag state.
	/// </summary>
	public void OnTouchDown()
	{
		OnMouseDown();
	}

	public void OnTouchDrag()
	{
		OnMouseDrag();
	}

	public void OnTouchUp()
	{
		OnMouseUp();
	}
}
