using UnityEngine;
using Xunit;

public class ControlTests : RaceTest {
	Drivetrain drivetrain;
	Camera hud;

	// a started race, steered by the slider (swipe) or by tilting as the saved options say
	void Drive(bool tilt) {
		PlayerPrefs.SetInt("SteeringMethod", tilt ? 1 : 0);
		EnterRace(CarModel.BMW328iE36, 1);
		StartRace();
		drivetrain = control.cars[0].GetComponent<Drivetrain>();
		hud = Object.FindObjectOfType<MTouchSCamController>().camera;
	}

	Vector2 On(string control, float dx = 0f) {
		return hud.WorldToScreenPoint(GameObject.Find(control).transform.position + new Vector3(dx, 0f, 0f));
	}

	void Touch(params Touch[] fingers) {
		Host.Touches = fingers;
		Host.Frame();
	}

	[Fact]
	public void SteeringAndThrottleWorkAtOnceAndTheSpeedShows() {
		Drive(false);
		Touch(Host.Finger(0, On("SteeringSlider"), TouchPhase.Began), Host.Finger(1, On("Throttle"), TouchPhase.Began));
		Touch(Host.Finger(0, On("SteeringSlider", 0.25f), TouchPhase.Moved), Host.Finger(1, On("Throttle"), TouchPhase.Stationary));
		Assert.Equal(0.5f, drivetrain.steerInput, 3);
		Assert.Equal(1f, drivetrain.throttleInput);
		Assert.Equal(0f, drivetrain.brakeInput);
		drivetrain.velo = 20f;
		Host.Frame();
		Assert.Equal("144 kmh", control.ui.speedDisplay.speedDisplay.text);

		Touch(Host.Finger(0, On("SteeringSlider", 0.25f), TouchPhase.Ended), Host.Finger(1, On("Throttle"), TouchPhase.Ended));
		Assert.Equal(0f, drivetrain.throttleInput);
		Touch(Host.Finger(2, On("Brake"), TouchPhase.Began));
		Assert.Equal(1f, drivetrain.brakeInput);
		Host.Touches = new Touch[0];
		Host.Run(120);
		Assert.Equal(0f, drivetrain.steerInput); // the released slider springs back

		// the opponent drives with what its AI decides
		AICar ai = control.cars[1].GetComponent<AICar>();
		Drivetrain opponent = control.cars[1].GetComponent<Drivetrain>();
		Assert.Equal(ai.newThrottleVal, opponent.throttleInput);
		Assert.Equal(Mathf.Clamp(ai.newSteerNormalize, -1f, 1f), opponent.steerInput);
	}

	[Fact]
	public void SliderStopsAtItsEndsAndOnlyControlsTakeFingers() {
		Drive(false);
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

		control.cars[0].GetComponent<CarController>().Toggle(false);
		Assert.Equal(1f, drivetrain.brakeInput);
		Assert.Equal(0f, drivetrain.steerInput);
	}

	[Fact]
	public void TiltSteersWithGyroscopeOrAccelerometerAndMovesThePedals() {
		Host.SupportsAccelerometer = false;
		PlayerPrefs.SetInt("SteeringMethod", 1);
		Options.Load();
		Assert.False(Options.SteeringWithGyro); // a device that cannot tilt steers with the slider

		Host.SupportsAccelerometer = true;
		Host.Acceleration = new Vector3(0.35f, 0f, -1f);
		Drive(true);
		Host.Run(2); // the tilt is read from the next frames on
		Assert.Equal(0.5f, drivetrain.steerInput, 3);
		// in tilt mode the pedals take the screen's halves: the brake the left one, the throttle the right
		Touch(Host.Finger(0, new Vector2(600f, 200f), TouchPhase.Began), Host.Finger(1, new Vector2(700f, 200f), TouchPhase.Began));
		Assert.Equal(1f, drivetrain.brakeInput);
		Assert.Equal(1f, drivetrain.throttleInput);

		Relaunch();
		Host.SupportsGyroscope = true;
		Host.Gravity = new Vector3(-2f, 0f, 0f);
		Drive(true);
		Host.Run(2);
		Assert.Equal(-1f, drivetrain.steerInput); // tilted past the end
	}
}
