using UnityEngine;
using Xunit;

/// <summary>
/// A race in one of the game modes, entered as a player does: a later launch (first with the cups that open every tier),
/// season 1, a stage (1 to 10, Duel to Lap Race) and the first car; the menu sets the mode and the cars and loads
/// the level; then the tap on "tap to continue" and the countdown.
/// </summary>
public abstract class ModeTest : RaceTest {
	protected const int earlierCups = 9;

	protected void EnterMode(int stage) {
		// the saved gold and cups carry over to the next launch
		LaterLaunch(PlayerPrefs.GetInt("GoldCount", 0), PlayerPrefs.GetInt("CupCount", earlierCups));
		Tap(Season(1));
		Tap(Stage(stage));
		Host.Click(Car(1));
		Assert.True(Host.RunUntil(() => GameController.instance != null, 900));
		Host.Frame();
		control = GameController.instance;
		StartRace();
	}

	/// <summary> A car drives through one of the mode's checkpoints. </summary>
	protected void PassMode(int car, int checkpoint) {
		GameModeCheckpoint[] checkpoints = GameModeController.instance.GetComponentsInChildren<GameModeCheckpoint>(true);
		Host.TriggerEnter(checkpoints[checkpoint].collider, control.cars[car].GetComponentInChildren<MeshCollider>());
		Host.Frame();
	}

	/// <summary> The results as shown: each place's name and value. </summary>
	protected string Results() {
		string shown = "";
		foreach (RaceFinishedPlace place in control.ui.raceFinishedOverlay.places) {
			shown += place.nameDisplay.text + ":" + place.timeDisplay.text + ";";
		}
		return shown;
	}
}
