/*
 * Moves a UI element's x once at Awake to fit the screen width, then removes this component.
 */
using UnityEngine;

public class UIFloatingElement:MonoBehaviour {

	public enum UIFloatSide {Left, Right}
	public enum UIFloatType {Relative,Proportional}

	/// <summary>
	/// The design width ratio, about 16:9, against which offsets are measured.
	/// </summary>
	private float designLimit = 1.7777f	;
	
	public Camera cam;
	public UIFloatSide side ;
	public UIFloatType type ;

	void Awake() {
		AdjustPosition();
	}

	public void AdjustPosition() {
		Vector3 localPos = transform.localPosition;

		if (cam == null) {
			cam = Camera.main;
		}

		if (type == UIFloatType.Relative) {
			int m = side == UIFloatSide.Left ? -1 : 1;
			float limitX = Device.UIRange * m;
			// Relative mode shifts by the width difference in world units. For a left element on
			// 4:3 landscape with ortho size 5, m = -1, giving (1.7777 - 1.333) * 5 = +2.22 toward
			// the centre.
			localPos.x = transform.localPosition.x + (-designLimit * m + limitX)*cam.orthographicSize ;
		} else {
			// Proportional mode scales x by the current width over the design width. On 4:3, x is
			// multiplied by 1.333 / 1.7777, or 0.75.
			localPos.x = transform.localPosition.x / designLimit * Device.UIRange ;
		}


		transform.localPosition = localPos;
		// Removing the component makes this a one-time adjustment. Later screen changes will not
		// move the element again.
		Destroy(this);
	}

} 
