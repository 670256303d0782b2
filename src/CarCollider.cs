using UnityEngine;

// Marks a car's collider for the checkpoint triggers; car is the Car it belongs to, found up the
// hierarchy when the prefab does not set it.
public class CarCollider : MonoBehaviour {
	public Car car;

	void Awake() {
		for (Transform t = transform; car == null && t != null; t = t.parent)
			car = t.GetComponent<Car>();
	}
}
