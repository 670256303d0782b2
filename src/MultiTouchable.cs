using UnityEngine;

/// <summary> A control that several fingers can use at once; MTouchSCamController hands it the touches that begin over its collider. </summary>
public class MultiTouchable : MonoBehaviour {

	public virtual void OnTouchDown(Vector2 screenPos) {
	}

	public virtual void OnTouchDrag(Vector2 screenPos) {
	}

	public virtual void OnTouchUp() {
	}
}
