/*
 * Keeps a singleton whose object ToggleLock switches on and off; ShopController turns it on during
 * its slide transitions.
 */
using UnityEngine;

public class TouchLock : MonoBehaviour {

	public static TouchLock instance;
	
	// Use this for initialization
	void Awake () {
		Init();
	}
	
	public void Init() {
		instance = this;
	}
	
	public void ToggleLock(bool option) {
		gameObject.SetActive(option);
	}
}
