using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On the race camera: maps every finger to the nearest MultiTouchable its touch began over and hands it
/// Down/Drag/Up, so steering and pedals work at once. Disabled components are reached too
/// (SteeringSlider switches itself off while idle); while this controller is disabled nothing is handed on.
/// </summary>
public class MTouchSCamController : MonoBehaviour {

	const float rayLength = 10000f;

	Dictionary<int, MultiTouchable> touched = new Dictionary<int, MultiTouchable>();

	void Update() {
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch(i);
			MultiTouchable target;
			switch (touch.phase) {
			case TouchPhase.Began:
				target = FindTouched(touch.position);
				if (target != null) {
					touched[touch.fingerId] = target;
					target.OnTouchDown(touch.position);
				}
				break;
			case TouchPhase.Moved:
			case TouchPhase.Stationary:
				if (touched.TryGetValue(touch.fingerId, out target) && target != null) {
					target.OnTouchDrag(touch.position);
				}
				break;
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				if (touched.TryGetValue(touch.fingerId, out target)) {
					touched.Remove(touch.fingerId);
					if (target != null) {
						target.OnTouchUp();
					}
				}
				break;
			}
		}
	}

	// fingers held when the controller is switched off (a popup covers the race) let go of their controls
	void OnDisable() {
		foreach (MultiTouchable target in touched.Values) {
			if (target != null) {
				target.OnTouchUp();
			}
		}
		touched.Clear();
	}

	MultiTouchable FindTouched(Vector2 screenPos) {
		Ray ray = camera.ScreenPointToRay(screenPos);
		RaycastHit hit;
		MultiTouchable nearest = null;
		float distance = rayLength;
		foreach (MultiTouchable item in Object.FindObjectsOfType<MultiTouchable>()) {
			if (item.collider != null && item.collider.Raycast(ray, out hit, distance)) {
				nearest = item;
				distance = hit.distance;
			}
		}
		return nearest;
	}
}
