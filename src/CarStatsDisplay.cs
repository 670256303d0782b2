/*
 * Passes a car's speed, acceleration and handling values to three stat bars as progress.
 */
using UnityEngine;

public class CarStatsDisplay : MonoBehaviour {
	public StatBars speedBar, accelBar, handlingBar;

	public void SetStats (float speed, float accel, float handling) {
		speedBar.SetProgress(speed);
		accelBar.SetProgress(accel);
		handlingBar.SetProgress(handling);
	}


}
