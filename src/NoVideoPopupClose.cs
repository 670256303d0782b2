/*
 * Hides its own GameObject when Close is called.
 */
using UnityEngine;

public class NoVideoPopupClose : MonoBehaviour {

	public void Close() {
		gameObject.SetActive (false);
	}
}
