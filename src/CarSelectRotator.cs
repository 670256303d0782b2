/*
 * Sways the object about the Y axis, up to ten degrees each way, in a cycle lasting 4π seconds.
 */
using UnityEngine;

public class CarSelectRotator : MonoBehaviour {
	Transform tf;
	float currentAngle;
	Vector3 currentRotation;

	void Awake () {
		tf = transform;
		currentRotation = tf.localEulerAngles;
	}

	void Update () {
		currentRotation.y = Mathf.Sin(Time.time / 2f) * 10f;
		tf.localEulerAngles = currentRotation;
	}
}
