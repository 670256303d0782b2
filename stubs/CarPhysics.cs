// Stand-in for the car physics package (drivetrain, car dynamics, cameras, settings menu): plain, it keeps what it is given and simulates nothing.
using System;
using UnityEngine;

public class Drivetrain : MonoBehaviour {
	// Speed in m/s halved: km/h = velo * 2 * 3.6.
	public float velo;
	public float veloLimit;
	public Axles axles = new Axles();
	// Handed on by the game's CarController: throttle and brake 0..1, steer -1..1.
	public float throttleInput, brakeInput, steerInput;

	public int GetDisplaySpeed() {
		return Mathf.RoundToInt(velo * 2f * 3.6f);
	}
}

[Serializable]
public class Axles {
	public Wheel[] allWheels = new Wheel[0];
}

public class Wheel : MonoBehaviour {
	public bool isSliding;
}

public class CarDynamics : MonoBehaviour {
	public Skidmarks skidmarks;

	public void ResetCarPosition(Vector3 position, Vector3 eulerAngles) {
		transform.position = position;
		transform.eulerAngles = eulerAngles;
	}
}

public class Skidmarks : MonoBehaviour {
}

public class SoundController : MonoBehaviour {
	// Would apply the volumes to the engine sounds at once; audio is plain here.
	public void ForceFixedUpdate() {
	}
}

public class CarCameras : MonoBehaviour {
	public Transform target;
}

public class CarCamerasController : MonoBehaviour {
	public int cameraIndex;
	public Transform target;
	public bool immediate;

	public void SetCamera(int index, Transform target, bool immediate) {
		cameraIndex = index;
		this.target = target;
		this.immediate = immediate;
	}
}

public class SettingsMenu : MonoBehaviour {
	public GameObject car;
	// Hidden at the start of a race; its object stays active so that the GameController finds it.
	public bool shown;

	public void InitWithCar(GameObject car) {
		this.car = car;
	}

	public void ToggleAction() {
		shown = !shown;
	}
}
