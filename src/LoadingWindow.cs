/*
 * Keeps the last awakened instance, and Show activates the assigned loader object.
 */
using UnityEngine;

public class LoadingWindow : MonoBehaviour {

	public static LoadingWindow instance;

	void Awake () {
		instance = this;
	}

	public GameObject loader;

	public void Show () {
		loader.SetActive(true);
	}
}
