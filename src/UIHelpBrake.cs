/*
 * With gyro steering on, moves this element to a fixed left-side x and switches its
 * UIFloatingElement to the left side before re-adjusting it; this is checked once, at Start.
 */
using UnityEngine;

public class UIHelpBrake : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (Options.SteeringWithGyro) {
			base.gameObject.transform.localPosition =	new Vector3(-1.4414f, 
			                                                       base.gameObject.transform.localPosition.y, 
			                                                       base.gameObject.transform.localPosition.z);
			base.GetComponent<UIFloatingElement>().side = UIFloatingElement.UIFloatSide.Left;
			base.GetComponent<UIFloatingElement>().AdjustPosition();
		}
	}
}
