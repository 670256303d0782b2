using UnityEngine;

public class EventMaskDisabler : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		Camera cm = GetComponent<Camera>();
		if (cm != null) {
			cm.eventMask = 0;
		}
	}
}
