using System.Reflection;
using UnityEngine;
using Xunit;

public class ControlTests : GameTest {
	Drivetrain drivetrain;
	Camera hud;

	// the race's controls and the player's car, its controller switched on as the race start does
	void StartRace() {
		Host.Build(() => {
			GameObject root = new GameObject("Track");
			typeof(Example.Scenes).GetMethod("TrackControls", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { root.transform });
			GameObject car = new GameObject("PlayerCar");
			drivetrain = car.AddComponent<Drivetrain>();
			car.AddComponent<CarController>().enabled = false;
		});
		hud = Object.FindObjectOfType<MTouchSCamController>().camera;
		Host.Frame();
		drivetrain.GetComponent<CarController>().enabled = true;
	}

	Vector2 On(string control, float dx = 0f) {
		return hud.WorldToScreenPoint(GameObject.Find(control).transform.position + new Vector3(dx, 0f, 0f));
	}

	void Touch(params Touch[] fingers) {
		Host.Touches = fingers;
		Host.Frame();
	}

	[Fact]
	public void SteeringAndThrottleWorkAtOnce() {
		Options.SteeringWithGyro = false;
		StartRace();
		Touch(Host.Finger(0, On("SteeringSlider"), TouchPhase.Began), Host.Finger(1, On("Throttle"), TouchPhase.Began));
		Touch(Host.Finger(0, On("SteeringSlider", 0.25f), TouchPhase.Moved), Host.Finger(1, On("Throttle"), TouchPhase.Stationary));
		Assert.Equal(0.5f, drivetrain.steerInput, 3);
		Assert.Equal(1f, drivetrain.throttleInput);
		Assert.Equal(0f, drivetrain.brakeInput);

		Touch(Host.Finger(0, On("SteeringSlider", 0.25f), TouchPhase.Ended), Host.Finger(1, On("Throttle"), TouchPhase.Ended));
		Assert.Equal(0f, drivetrain.throttleInput);
		Touch(Host.Finger(2, On("Brake"), TouchPhase.Began));
		Assert.Equal(1f, drivetrain.brakeInput);
		Host.Touches = new Touch[0];
		Host.Run(120);
		Assert.Equal(0f, drivetrain.steerInput); // the released slider springs back
	}

	[Fact]
	public void SliderStopsAtItsEndsAndOnlyControlsTakeFingers() {
		Options.SteeringWithGyro = false;
		StartRace();
		Touch(Host.Finger(0, new Vector2(640f, 600f), TouchPhase.Began), Host.Finger(1, On("SteeringSlider"), TouchPhase.Began));
		Touch(Host.Finger(0, On("Throttle"), TouchPhase.Moved), Host.Finger(1, On("SteeringSlider", -3f), TouchPhase.Moved));
		Assert.Equal(-1f, drivetrain.steerInput); // dragged far past the left end
		Assert.Equal(0f, drivetrain.throttleInput); // a finger that began off the controls does nothing
		Touch(Host.Finger(1, On("SteeringSlider", 3f), TouchPhase.Moved), Host.Finger(2, On("Throttle"), TouchPhase.Began));
		Assert.Equal(1f, drivetrain.steerInput);
		Assert.Equal(1f, drivetrain.throttleInput);

		// a popup over the race switches the touch camera off: the held pedal lets go, new touches go nowhere
		Object.FindObjectOfType<MTouchSCamController>().enabled = false;
		Touch(Host.Finger(3, On("Brake"), TouchPhase.Began));
		Assert.Equal(0f, drivetrain.throttleInput);
		Assert.Equal(0f, drivetrain.brakeInput);

		drivetrain.GetComponent<CarController>().Toggle(false);
		Assert.Equal(1f, drivetrain.brakeInput);
		Assert.Equal(0f, drivetrain.steerInput);
	}

	[Fact]
	public void TiltSteersWithGyroscopeOrAccelerometerAndMovesThePedals() {
		PlayerPrefs.SetInt("SteeringMethod", 1);
		Host.SupportsAccelerometer = false;
		Options.Load();
		Assert.False(Options.SteeringWithGyro); // a device that cannot tilt steers with the slider

		Host.SupportsAccelerometer = true;
		Options.Load();
		Host.Acceleration = new Vector3(0.35f, 0f, -1f);
		StartRace();
		Host.Run(3);
		Assert.Equal(0.5f, drivetrain.steerInput, 3);
		// in tilt mode the pedals take the screen's halves: the brake the left one, the throttle the right
		Touch(Host.Finger(0, new Vector2(200f, 100f), TouchPhase.Began), Host.Finger(1, new Vector2(1216f, 100f), TouchPhase.Began));
		Assert.Equal(1f, drivetrain.brakeInput);
		Assert.Equal(1f, drivetrain.throttleInput);

		Relaunch();
		Host.SupportsGyroscope = true;
		Options.Load();
		Host.Gravity = new Vector3(-2f, 0f, 0f);
		StartRace();
		Host.Run(3);
		Assert.Equal(-1f, drivetrain.steerInput); // tilted past the end
	}

	[Fact]
	public void AnAiCarDrivesWithItsOwnInputs() {
		Host.Build(() => {
			GameObject car = new GameObject("AiCar");
			drivetrain = car.AddComponent<Drivetrain>();
			CarController controller = car.AddComponent<CarController>();
			controller.aiCar = true;
			GameObject brain = new GameObject("AI");
			brain.SetActive(false);
			controller.aiCarScr = brain.AddComponent<AICar>();
			controller.aiCarScr.newThrottleVal = 0.8f;
			controller.aiCarScr.newSteerNormalize = -0.3f;
		});
		Host.Frame();
		Assert.Equal(0.8f, drivetrain.throttleInput);
		Assert.Equal(-0.3f, drivetrain.steerInput);
	}
}
