/*
 * Feeds touch down, drag and up events to the roller, reading the pointer position from the mouse
 * input.
 */
using UnityEngine;

public class RollerControl:Touchable {

	public Roller roller ;

	public override void OnTouchDown() {
		roller.Pressed(Input.mousePosition);
	}
	
	public override void OnTouchDrag() {
		roller.Dragged(Input.mousePosition);
	}
	
	public override void OnTouchUp() {
		roller.Released();
	}

}
