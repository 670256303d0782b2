using UnityEngine;

// Drives the car: each frame while enabled it hands the car physics (Drivetrain) its throttle and
// brake (0..1) and steering (-1..1): an AI car's from its AICar, the player's from the race UI, the
// pedals (BoolButtons) and the steering slider or the tilt (GyroControl), as Options choose.
// GameController enables it when the race starts; Toggle(false) stops the car.
public class CarController : MonoBehaviour {
	public bool aiCar;
	public AICar aiCarScr;

	public BoolButton throttleButton, brakeButton;
	public SteeringSlider steeringSlider;

	Drivetrain drivetrain;

	void Start() {
		if (aiCar || throttleButton != null)
			return;
		// The car comes from a prefab, so the race UI's controls are looked up: the left pedal
		// brakes and the right one accelerates (HelpPedals).
		BoolButton[] pedals = FindObjectsOfType<BoolButton>();
		foreach (BoolButton pedal in pedals) {
			if (brakeButton == null || pedal.transform.position.x < brakeButton.transform.position.x)
				brakeButton = pedal;
			if (throttleButton == null || pedal.transform.position.x > throttleButton.transform.position.x)
				throttleButton = pedal;
		}
		if (steeringSlider == null)
			steeringSlider = FindObjectOfType<SteeringSlider>();
	}

	void Update() {
		if (aiCar) {
			Apply(aiCarScr.newThrottleVal, aiCarScr.newBrakeVal, aiCarScr.newSteerNormalize);
		} else {
			float steer = Options.SteeringWithGyro ? GyroControl.Instance.currentInput
				: steeringSlider != null ? steeringSlider.currentPosition : 0f;
			Apply(Pressed(throttleButton), Pressed(brakeButton), steer);
		}
	}

	static float Pressed(BoolButton pedal) {
		return pedal != null && pedal.isPressed ? 1f : 0f;
	}

	void Apply(float throttle, float brake, float steer) {
		if (drivetrain == null)
			drivetrain = GetComponent<Drivetrain>();
		drivetrain.throttleInput = Mathf.Clamp01(throttle);
		drivetrain.brakeInput = Mathf.Clamp01(brake);
		drivetrain.steerInput = Mathf.Clamp(steer, -1f, 1f);
	}

	// Off: the car gets no more input; it lets go of the throttle and brakes to a stop.
	public void Toggle(bool enable) {
		enabled = enable;
		if (!enable)
			Apply(0f, 1f, 0f);
	}
}
