/*
 * Forwards a touch-down to a named method on the target behaviour, invoked immediately.
 */
using UnityEngine;

public class Button:Touchable {

	public MonoBehaviour control ;
	public string methodToCall ;


	public override void OnTouchDown() {
		control.Invoke(methodToCall, 0.0f);
	}
}
