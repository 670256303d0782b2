/*
 * Vertical scroller with inertia between startY and endY. Touch input adds speed, and Update moves
 * the local position, clamps it and damps the speed. Update is enabled only from a press until the
 * motion settles.
 */
using UnityEngine;

public class Roller:MonoBehaviour {

	protected Transform tf;
	protected float ySpeed;
	protected float startY ;
	public float endY ;
	protected bool isHeld ;
	protected float lastTouchY ;
	protected Vector3 currentPos = Vector3.zero;
	protected float ySpeedSleepTreshold = 0.005f ;
	protected float normalizeVert = 1f ;
	bool initialized ;

	void Awake() {
		if (!initialized) {
			Init();
		}
	}

	public virtual void Init() {
		tf = transform;
		// Converts pixel drag distances to fractions of the screen height, so drag speed does not
		// depend on resolution.
		normalizeVert = 1.0f / Screen.height;
		// Disabling the component stops Update until Pressed turns it back on.
		enabled = false;
		initialized = true ;
	}

	public virtual void Pressed(Vector2 touchPosition) {
		enabled = true ;
		isHeld = true ;
		lastTouchY = touchPosition.y ;
	}

	public virtual void Dragged(Vector2 touchPosition) {
		// Each drag event adds the movement as a share of the screen height. A 100-pixel drag on a
		// 1000-pixel screen adds 0.1 units per frame to the speed.
		ySpeed += (touchPosition.y - lastTouchY) * normalizeVert;
		lastTouchY = touchPosition.y ;
	}

	public virtual void Released() {
		isHeld = false ;
	}

	void Update() {
		currentPos.y += ySpeed ;

		// Hitting either bound clamps the position and stops the motion at once, with no bounce.
		if (currentPos.y >= endY) {
			currentPos.y = endY ;
			ySpeed = 0f ;
		} else if (currentPos.y <= startY) {
			currentPos.y = startY ;
			ySpeed = 0f ;
		} else {
			// Speed decays faster while held (x0.75 per frame) than when released (x0.9). Once
			// below 0.005 it snaps to zero, and Update switches off unless a finger is still down.
			ySpeed = isHeld ? ySpeed *= 0.75f : ySpeed *= 0.9f ;
			if (Mathf.Abs(ySpeed) < ySpeedSleepTreshold) {
				ySpeed = 0 ;
				enabled = isHeld;
			}
		}
		tf.localPosition = currentPos ;

	}

	public virtual void SetStartY(float y) {
		startY = y ;
	}

	public virtual void SetEndY(float y) {
		endY = y;
	}

	public virtual void Reset() {
		currentPos.y = startY;
		tf.localPosition = currentPos ;
		enabled = false ;
	}

}
