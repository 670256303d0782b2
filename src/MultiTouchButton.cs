/*
 * Multi-touch version of a button: a touch-down invokes a named method on the target behaviour at
 * once, ignoring the touch position.
 */
using UnityEngine;

public class MultiTouchButton:MultiTouchable {

	public MonoBehaviour control ;
	public string methodToCall ;
	 
	public override void OnTouchDown(Vector2 touchPosition) {
		control.Invoke(methodToCall, 0.0f);
	}

}
