/*
 * Each frame, turns the object so it points along the camera's forward direction with the camera's
 * up, keeping the object parallel to the view.
 */
using UnityEngine;

/// <summary> Rotates objects facing the camera. </summary>
public class CameraFacingBillboard:MonoBehaviour {
    
    Transform t;
	Transform camTransform;

	void Awake() {
        t = transform;
    }

	void Start() {
		// The camera is fetched in Start rather than Awake, so Update depends on Start having run
		// first.
		camTransform = MainCam.Get().transform;
	}
	
    void Update() {
        t.LookAt(t.position + camTransform.rotation * -Vector3.back, 
		camTransform.rotation * Vector3.up);
    }
}
