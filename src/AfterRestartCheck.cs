using UnityEngine;

// Added to a car that was just reset (GameController.MakeTransparent, which then moves the car's
// collider to layer 28, out of the other cars' way): the car blinks for a while, its shadow stays
// hidden (ShadowController), then the collider gets its own layer back.
public class AfterRestartCheck : MonoBehaviour {
	const float pulseTime = 3f;
	const float blinkInterval = 0.15f;

	public bool isRestarting;

	GameObject colliderObject;
	int colliderLayer;
	Renderer[] renderers;

	public void PulseStart() {
		isRestarting = true;
		// Read before MakeTransparent changes it: the car's own layer ("Car", which AICar looks for).
		colliderObject = GetComponentInChildren<MeshCollider>().gameObject;
		colliderLayer = colliderObject.layer;
		renderers = System.Array.FindAll(GetComponentsInChildren<Renderer>(), r => r.enabled);
		InvokeRepeating("Blink", blinkInterval, blinkInterval);
		Invoke("PulseStop", pulseTime);
	}

	void Blink() {
		foreach (Renderer r in renderers)
			r.enabled = !r.enabled;
	}

	public void PulseStop() {
		CancelInvoke();
		foreach (Renderer r in renderers)
			r.enabled = true;
		colliderObject.layer = colliderLayer;
		isRestarting = false;
	}
}
