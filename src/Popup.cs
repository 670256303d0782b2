/*
 * Popup that hides its own GameObject when cancelled.
 */
using UnityEngine;

public class Popup : MonoBehaviour {

	void Hide()
	{
		this.gameObject.SetActive(false);
	}
	
	void CancelAction()
	{
		Hide();
	}
}
