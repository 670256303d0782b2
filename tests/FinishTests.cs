using UnityEngine;
using Xunit;

// the finish pays gold and cups by the stage's conditions, keeps the best cup count per stage and saves the
// player's statistics; each race here is a new launch over the saved data
public class FinishTests : ModeTest {
	[Fact]
	public void FinishPaysByTheStageAndKeepsTheBestCup() {
		// Best Speed (season 1, stage 4): 200, 150 and 100 km/h earn three, two and one cups; gold 210, 140, 70
		float[] velocities = { 12.5f, 14f, 30f, 14f };
		int[] cupsShown = { 0, 1, 3, 1 };
		int[] stageCups = { 0, 1, 3, 3 };
		int[] golds = { 70, 140, 350, 420 };
		for (int race = 0; race < velocities.Length; race++) {
			EnterMode(4);
			control.cars[0].GetComponent<Drivetrain>().velo = velocities[race];
			Host.Frame();
			PassMode(0, 0);
			Assert.False(control.cars[0].GetComponent<CarController>().enabled);
			Assert.True(control.ui.raceFinished.activeSelf);
			Assert.False(control.ui.placeDisplay.gameObject.activeSelf);
			Host.RunSeconds(3);
			RaceFinishedOverlay overlay = control.ui.raceFinishedOverlay;
			Assert.True(overlay.gameObject.activeSelf);
			Assert.Equal(cupsShown[race], System.Array.FindAll(overlay.winCupsFull, cup => cup.activeSelf).Length);
			Assert.Equal("+" + (golds[race] - (race > 0 ? golds[race - 1] : 0)), overlay.gold.GetComponentInChildren<TextMesh>().text);
			// a finish with no cup earned saves none for the stage
			Assert.Equal(race > 0, PlayerPrefs.HasKey("Season1Stage4Cup"));
			Assert.Equal(stageCups[race], PlayerPrefs.GetInt("Season1Stage4Cup", 0));
			Assert.Equal(earlierCups + stageCups[race], PlayerPrefs.GetInt("CupCount", 0));
			Assert.Equal(golds[race], PlayerPrefs.GetInt("GoldCount", 0));
			Assert.Equal(race + 1, PlayerStats.timesRacedOnTracks[0]);
			Assert.Equal(race + 1, PlayerStats.timesRacedWithCars[0][0]);
			if (race == 2) {
				Assert.Equal(216, PlayerStats.maxSpeed);
			}
		}
	}
}
