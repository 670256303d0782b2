using UnityEngine;
using Xunit;

public class RaceOpponentTests : RaceTest {
	[Fact]
	public void OpponentSteersToItsPathAndKeepsToTheSpeedLimits() {
		EnterRace(CarModel.Porsche911GT3, 1);
		StartRace();
		Transform car = control.cars[1].transform;
		AICar ai = car.GetComponent<AICar>();
		Drivetrain drivetrain = car.GetComponent<Drivetrain>();
		// Monza's first stretch: 250 at 70 % skill, in the AI's units (twice km/h)
		Assert.Equal(175f / 2f / 3.6f, drivetrain.veloLimit, 3);
		Assert.Equal(1f, ai.newThrottleVal);
		Assert.Equal(0f, ai.newBrakeVal);
		Assert.Equal(1f, drivetrain.throttleInput);

		// off the path to one side or the other, it steers back towards it
		Transform buoy = TrackController.instance.buoys[341];
		car.position = buoy.position + new Vector3(-4f, 1f, 0f);
		Host.Frame();
		Host.Frame();
		Assert.True(ai.newSteerNormalize > 0.1f);
		Assert.Equal(ai.newSteerNormalize, drivetrain.steerInput);
		car.position = buoy.position + new Vector3(4f, 1f, 0f);
		Host.Frame();
		Assert.True(ai.newSteerNormalize < -0.1f);

		// into the 150 stretch too fast: it brakes; slow enough, it drives on
		drivetrain.velo = 30f;
		DriveTo(1, 368);
		Assert.Equal(0f, ai.newThrottleVal);
		Assert.Equal(0.5f, ai.newBrakeVal);
		Assert.Equal(0.5f, drivetrain.brakeInput);
		drivetrain.velo = 10f;
		Host.Frame();
		Host.Frame();
		Assert.Equal(105f / 2f / 3.6f, drivetrain.veloLimit, 3);
		Assert.Equal(1f, ai.newThrottleVal);
		Assert.Equal(0f, ai.newBrakeVal);
	}

	[Fact]
	public void OpponentStuckForTwoSecondsIsPutBackOnTheTrack() {
		EnterRace(CarModel.FordFiesta, 1);
		StartRace();
		// it drives, then stops off the track
		Drivetrain drivetrain = control.cars[1].GetComponent<Drivetrain>();
		drivetrain.velo = 10f;
		Transform car = drivetrain.transform;
		Host.RunSeconds(3);
		drivetrain.velo = 0f;
		Vector3 offTrack = TrackController.instance.buoys[341].position + new Vector3(30f, 1f, 0f);
		car.position = offTrack;
		Host.RunSeconds(1);
		Assert.Equal(offTrack, car.position);
		Host.RunSeconds(1);
		Assert.Equal(TrackController.instance.buoys[341].position + Vector3.up, car.position);
		Assert.True(car.GetComponent<AfterRestartCheck>().isRestarting);
	}

	[Fact]
	public void OnTheReversedTrackTheOpponentDrivesTheOtherWayWithItsLimits() {
		LaterLaunch();
		Tap(Season(1));
		LoadTrack(CarModel.Porsche911GT3, 1, "Monza Track", true);
		StartRace();
		AICar ai = control.cars[1].GetComponent<AICar>();
		Drivetrain drivetrain = ai.GetComponent<Drivetrain>();
		// the last stretch of the lap comes first: 350 at 70 % skill
		Assert.Equal(245f / 2f / 3.6f, drivetrain.veloLimit, 3);
		drivetrain.velo = 10f;
		DriveTo(1, 330);
		Host.Frame();
		Assert.True(Mathf.Abs(ai.newSteerNormalize) < 0.1f);
		Assert.Equal(1f, ai.newThrottleVal);
	}

	[Fact]
	public void AnOpponentStartingByThePathsLastPointDrivesOnIntoTheNextLap() {
		LaterLaunch();
		Tap(Season(1));
		// the opponent's start location stands by the last of the AI's points
		Host.LevelLoaded = level => {
			TrackController prefab = ((GameObject)GameController.instance.normalTrackPrefab).GetComponent<TrackController>();
			prefab.startLocations[1].position = prefab.buoys[prefab.buoys.Length - 1].position + Vector3.up;
		};
		LoadTrack(CarModel.Porsche911GT3, 1);
		StartRace();
		Drivetrain drivetrain = control.cars[1].GetComponent<Drivetrain>();
		drivetrain.velo = 10f;
		Host.RunSeconds(1);
		Assert.Equal(1f, drivetrain.throttleInput);
		Assert.Empty(Host.Errors);
	}
}
