/*
 * Tests the level before and after the tap to continue. There are four cars, the player's in slot
 * 0 and AI in the others, each standing at its start location. A countdown's TextMesh changes are
 * recorded through Host.TextChanged. The BMW test checks that each car's texture follows its
 * CarInfo.skin number.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RaceStartTests : RaceTest {
	[Fact]
	public void TapRunsCountdownAndStartsTheRace() {
		EnterRace(CarModel.FordMustangGT, 3);
		Assert.Equal(4, control.cars.Length);
		Assert.Equal(PlayerData.name, control.cars[0].playerName);
		Assert.Equal(CarModel.FordMustangGT, control.cars[0].type);
		Assert.Null(control.cars[0].GetComponent<AICar>());
		Assert.Equal("FordMustangGTSkin1", control.cars[0].GetComponentInChildren<MeshRenderer>().sharedMaterial.mainTexture.name);
		for (int i = 0; i < 4; i++) {
			Assert.Equal(Global.raceData.carInfos[i].name, control.cars[i].playerName);
			Assert.Equal(i > 0, control.cars[i].GetComponent<CarController>().aiCar);
			Assert.Equal(TrackController.instance.startLocations[i].position, control.cars[i].transform.position);
		}
		// The player's controller stays disabled until the countdown ends; all controllers are
		// checked enabled after it.
		Assert.False(control.cars[0].GetComponent<CarController>().enabled);

		List<string> countdown = new List<string>();
		TextMesh display = control.ui.countdown.GetComponent<TextMesh>();
		// Only changes to the countdown's own TextMesh are recorded, in the order they are made.
		Host.TextChanged = (text, value) => { if (text == display) countdown.Add(value); };
		StartRace();
		Host.RunSeconds(1);
		Assert.Equal(new[] { "3", "2", "1", "GO!" }, countdown);
		Assert.All(control.cars, car => Assert.True(car.GetComponent<CarController>().enabled));
		Assert.False(Loader.instance.gameObject.activeSelf);
		Assert.True(Timer.isRunning);
		Assert.True(Timer.time > 0.5f);
		// The display is compared with Timer.time formatted in the same frame.
		Assert.Equal(Timer.FormatTime(Timer.time), control.ui.timeDisplay.text);
		Assert.Equal("1/1", control.ui.lapDisplay.text);
	}

	[Fact]
	public void EachBmwWearsItsOwnSkin() {
		LaterLaunch();
		Tap(Season(1));
		// sameCars calls EqualizeOpponents, so all four cars are BMW328iE36 and only their skins
		// tell them apart.
		LoadTrack(CarModel.BMW328iE36, 3, sameCars: true);
		for (int i = 0; i < 4; i++) {
			Assert.Equal("BMW328iE36Skin" + Global.raceData.carInfos[i].skin, control.cars[i].GetComponentInChildren<MeshRenderer>().sharedMaterial.mainTexture.name);
		}
	}
}
