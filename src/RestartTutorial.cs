/*
 * Hides its own object as soon as it wakes during a trial race.
 */
using UnityEngine;

public class RestartTutorial : MonoBehaviour {

	void Awake () {
		if (MenuController.isTrialRace)
			gameObject.SetActive(false);
	}
}
