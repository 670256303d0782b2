/*
 * Pressed while touched. On release it returns to keepPressed, so setting keepPressed true keeps
 * it latched.
 */
using UnityEngine;

public class BoolButton : MultiTouchable {
	public bool keepPressed = false;
	public bool isPressed = false;

	void Awake()
	{
		isPressed = keepPressed;
	}

	public override void OnTouchUp() {
		isPressed = keepPressed;
	}
	
	public override void OnTouchDown(Vector2 touchPosition) {
		isPressed = true;
	}

}
