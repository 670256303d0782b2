using System;
using UnityEngine;

/// <summary> The privacy policy window the loader shows before the menu (or the first tutorial race); closing it accepts it. </summary>
public class PrivacyPolicy : MonoBehaviour {
	/// <summary> Fired when the window closes; the argument is true: the player accepted the policy. </summary>
	public static event Action<bool> onClosed;

	public void Close() {
		gameObject.SetActive(false);
		if (onClosed != null) {
			onClosed(true);
		}
	}
}
