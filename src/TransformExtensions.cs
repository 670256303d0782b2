/*
 * Sets one axis of a transform's local position or local Euler angles and leaves the other two as
 * they were. Vector3 is a struct, so each helper reads the vector, changes one part and assigns it
 * back. CopyPosRotFrom copies world position and rotation.
 */
using UnityEngine;

public static class TransformExtensions {

	public static void SetLocalPositionX(this Transform tf, float x) {
		Vector3 pos = tf.localPosition;
		pos.x = x;
		tf.localPosition = pos;
	}

	public static void SetLocalEulerY(this Transform tf, float y) {
		Vector3 euler = tf.localEulerAngles;
		euler.y = y;
		tf.localEulerAngles = euler;
	}

	public static void SetLocalEulerZ(this Transform tf, float z) {
		Vector3 euler = tf.localEulerAngles;
		euler.z = z;
		tf.localEulerAngles = euler;
	}

	/// <summary> Puts tf at the world position and rotation of source. </summary>
	public static void CopyPosRotFrom(this Transform tf, Transform source) {
		tf.position = source.position;
		tf.rotation = source.rotation;
	}
}
