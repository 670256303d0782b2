using UnityEngine;
using Xunit;

public class RaceLapTests : RaceTest {
	[Fact]
	public void CheckpointsInOrderCloseTheLapAndFinishTheRace() {
		EnterRace(CarModel.Porsche911GT3, 1);
		StartRace();
		TrackController track = TrackController.instance;
		Pass(0, 0, 1, 2, 3);
		Assert.Equal(3, track.playerProgresses[0].currentCheckpointNum);
		Assert.False(control.ui.bestLapDisplay.gameObject.activeSelf);
		Pass(0, 0);
		TrackController.PlayerProgress progress = track.playerProgresses[0];
		Assert.True(progress.finished);
		Assert.True(progress.bestLapTime > 3f);
		Assert.Equal("best " + Timer.FormatTime(progress.bestLapTime), control.ui.bestLapDisplay.text);
		Assert.Equal("You", control.ui.raceFinishedOverlay.places[0].nameDisplay.text);
		Assert.Equal(Timer.FormatTime(progress.GetTotalTime()), control.ui.raceFinishedOverlay.places[0].timeDisplay.text);
		Assert.False(control.cars[0].GetComponent<CarController>().enabled);
		Assert.True(control.ui.raceFinished.activeSelf);
		Assert.False(control.ui.placeDisplay.gameObject.activeSelf);
		Assert.Equal(1, PlayerStats.timesRacedOnTracks[0]);
	}

	[Fact]
	public void OpponentFinishingFirstTakesFirstPlace() {
		EnterRace(CarModel.Porsche911GT3, 1);
		StartRace();
		Pass(1, 0, 1, 2, 3, 0);
		Assert.True(TrackController.instance.playerProgresses[1].finished);
		Assert.Equal(control.cars[1].playerName, control.ui.raceFinishedOverlay.places[0].nameDisplay.text);
		Assert.True(control.cars[0].GetComponent<CarController>().enabled);
		Pass(0, 0, 1, 2, 3, 0);
		Assert.Equal("You", control.ui.raceFinishedOverlay.places[1].nameDisplay.text);
	}

	[Fact]
	public void PlaceFollowsTheCarsAlongTheBuoys() {
		EnterRace(CarModel.Porsche911GT3, 3);
		StartRace();
		Assert.True(control.ui.placeDisplay.gameObject.activeSelf);
		Assert.Equal("1/4", control.ui.placeDisplay.text);
		DriveTo(1, 350);
		DriveTo(0, 345);
		Assert.Equal("2/4", control.ui.placeDisplay.text);
		DriveTo(0, 355);
		Assert.Equal("1/4", control.ui.placeDisplay.text);
	}

	[Fact]
	public void CheckpointsPassedBackwardsShowWrongWayAndCountNothing() {
		EnterRace(CarModel.Porsche911GT3, 1);
		StartRace();
		Renderer sign = control.ui.wrongWayDisplay.GetComponentInChildren<Renderer>();
		TrackController.PlayerProgress progress = TrackController.instance.playerProgresses[0];
		Pass(0, 0, 1, 2);
		Pass(1, 1, 0);
		Pass(0, 1);
		Assert.False(sign.enabled);
		Pass(0, 0);
		Host.RunSeconds(0.2f);
		Assert.True(sign.enabled);
		Assert.Equal(2, progress.currentCheckpointNum);
		Host.RunSeconds(3);
		Assert.False(sign.enabled);
		// turned round, the player drives on through the same checkpoints: no warning, the lap goes on
		Pass(0, 0, 1);
		Assert.False(sign.enabled);
		Pass(0, 2, 3, 0);
		Assert.True(progress.finished);
	}
}
