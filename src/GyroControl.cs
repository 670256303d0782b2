using UnityEngine;
using System.Collections;


public class GyroControl : MonoBehaviour {

	readonly float accelerometerUpdateInterval = 1.0f / 60.0f;
	// The greater the value of LowPassKernelWidthInSeconds, the slower the
	// filtered value will converge towards current input sample (and vice versa).
	float lowPassKernelWidthInSeconds = 1.0f / 60f * 0.9f;

	private static GyroControl instance;

	public static GyroControl Instance {
		get {
			if (instance == null) {
				Create();
			}
			return instance;
		}
	}

	Gyroscope gyro;
	bool deviceHasGyro;
	bool deviceHasAccel;
	float lowPassFilterFactor;

	bool logState = true;

	static void Create() {
		instance = CreationHelper.SpawnScriptInstance<GyroControl>(null);
		instance.Init();
		instance.StartGyro();
	}

	public void Init() {
		if (deviceHasGyro = SystemInfo.supportsGyroscope) {
			gyro = Input.gyro;
			gyro.updateInterval = 1f / 30f;
			gyro.enabled = false;
		}
		else if (deviceHasAccel = SystemInfo.supportsAccelerometer) {
			lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
		}
	}

	public void StartGyro() {
		if (deviceHasGyro) {
			this.RestartCoroutine(GetGyroState);
		}
		else if (deviceHasAccel) {
			this.RestartCoroutine(GetAccelState);
		}
	}
	
	public void StopGyro() {
		StopAllCoroutines();
		if (deviceHasGyro) {
			gyro.enabled = false;
		}
	}

	// gravity = no user acceleration only - so no shakes and vibrations
	// from the character bobbing.
	IEnumerator GetGyroState() {
		gyro.enabled = true;

		while (true) {
			currentInput = Mathf.Clamp(gyro.gravity.x, -0.8f, 0.8f) / 0.8f;
			yield return null;
		}
	}

	// NOTE: LOW-PASS FILTER
	// ----------------------
	// This is a fairly straight forward filter to implement, but naively it
	// still requires storing the previous filtered sample, returns the same 
	// value for the same set of inputs, and introduces a hard-coded factor.
	// These drawback are admissible.

	IEnumerator GetAccelState() {
		
		Vector3 filteredAccelValue = Input.acceleration;
		
		yield return null;
		while (true) {
			
			filteredAccelValue = Vector3.Lerp(filteredAccelValue, Input.acceleration, lowPassFilterFactor);
			
			currentInput = Mathf.Clamp(filteredAccelValue.x, -0.7f, 0.7f) / 0.7f;
			
			yield return null;
		}
	}

	public float currentInput; // Right = positive, left = negative
}
