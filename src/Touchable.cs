using UnityEngine;

/// <summary> A single-touch control: the engine's mouse messages (sent to the object a touch is on) become OnTouchDown/Drag/Up. </summary>
public class Touchable : MonoBehaviour {

	void OnMouseDown() {
		OnTouchDown();
	}

	void OnMouseDrag() {
		OnTouchDrag();
	}

	void OnMouseUp() {
		OnTouchUp();
	}

	public virtual void OnTouchDown() {
	}

	public virtual void OnTouchDrag() {
	}

	public virtual void OnTouchUp() {
	}
}
