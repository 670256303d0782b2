/*
 * Taps the in-race buttons by name after EnterRace and StartRace, and reads back Time.timeScale,
 * the overlays, the car's position and collider layer, the cameras, the settings and the help.
 * Pause does nothing before the race starts, and Reset works at most once within a second.
 */
using UnityEngine;
using Xunit;

public class RaceActionTests : RaceTest {
	[Fact]
	public void ButtonsPauseResetCarSwitchCameraSettingsAndHelp() {
		EnterRace(CarModel.BMW328iE36, 1);
		StartRace();
		// pause freezes time at 0; resume brings back the race's scale of 1.5, not 1
		Tap("Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(control.ui.exitOverlay.activeSelf);
		Tap("Resume");
		Assert.Equal(1.5f, Time.timeScale);
		Assert.False(control.ui.exitOverlay.activeSelf);

		Transform car = control.cars[0].transform;
		GameObject carCollider = car.GetComponentInChildren<MeshCollider>().gameObject;
		Transform buoy = TrackController.instance.buoys[400];
		// set 3 and 2 units off buoy 400, the car is put back one unit above that buoy
		car.position = buoy.position + new Vector3(3f, 0f, 2f);
		Tap("Reset");
		Assert.Equal(buoy.position + Vector3.up, car.position);
		// while AfterRestartCheck is restarting, the collider sits on layer 28; three seconds
		// later it is back on Car
		Assert.True(car.GetComponent<AfterRestartCheck>().isRestarting);
		Assert.Equal(28, carCollider.layer);
		Host.RunSeconds(3);
		Assert.False(car.GetComponent<AfterRestartCheck>().isRestarting);
		Assert.Equal(LayerMask.NameToLayer("Car"), carCollider.layer);

		Tap("Camera");
		Assert.True(control.auxCam.activeSelf);
		Assert.Equal(car, control.auxCam.GetComponent<CarCameras>().target);
		Tap("Camera");
		Assert.False(control.auxCam.activeSelf);

		// the settings menu shows while the buttons it covers hide
		SettingsMenu settings = control.GetComponentInChildren<SettingsMenu>();
		Assert.False(settings.shown);
		Tap("Settings");
		Assert.Equal(car.gameObject, settings.car);
		Assert.True(settings.shown);
		Assert.All(control.ui.buttonsToHideWithSettings, button => Assert.False(button.activeSelf));
		Tap("Settings");
		Assert.False(settings.shown);
		Assert.All(control.ui.buttonsToHideWithSettings, button => Assert.True(button.activeSelf));

		Tap("Help");
		IngameHelp help = control.ui.ingameHelp.GetComponent<IngameHelp>();
		Assert.True(help.gameObject.activeSelf);
		Assert.True(help.steerTilt.activeSelf);
		Assert.False(help.steerSwipe.activeSelf);
		Tap("Help");
		Assert.False(help.gameObject.activeSelf);
	}

	[Fact]
	public void ResetPressedTwiceWithinASecondResetsOnce() {
		EnterRace(CarModel.BMW328iE36, 1);
		Transform car = control.cars[0].transform;
		// before StartRace, Reset does nothing: no AfterRestartCheck is added
		Tap("Reset");
		Assert.Null(car.GetComponent<AfterRestartCheck>());
		StartRace();
		Tap("Reset");
		Vector3 moved = car.position + new Vector3(5f, 0f, 0f);
		car.position = moved;
		// a second Reset within the second leaves the moved car where it is; after a second it
		// works again
		Tap("Reset");
		Assert.Equal(moved, car.position);
		Host.RunSeconds(1);
		Tap("Reset");
		Assert.NotEqual(moved, car.position);
	}

	[Fact]
	public void PauseOnlyWhileRacingAndEscapeTogglesIt() {
		EnterRace(CarModel.BMW328iE36, 1);
		// Escape and Pause both do nothing while the level waits for tap to continue, and again in
		// the countdown
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Tap("Pause");
		Assert.False(control.ui.exitOverlay.activeSelf);
		Host.Click(Loader.instance.tapToContinue);
		Host.RunSeconds(1);
		Tap("Pause");
		Assert.False(control.ui.exitOverlay.activeSelf);
		Assert.Equal(1.5f, Time.timeScale);
		Host.RunUntil(() => control.raceStarted, 600);
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.True(control.ui.exitOverlay.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.False(control.ui.exitOverlay.activeSelf);
		Assert.Equal(1.5f, Time.timeScale);
	}
}
