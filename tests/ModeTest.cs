using UnityEngine;

/// <summary>
/// A race in one of the game modes, entered as the stage select leaves it: the season and the stage chosen,
/// the player's car picked (CarSelectPaneNew's raceData), StageSelectPane.AfterCarSelectSetup turning the stage's
/// track and parameter into the mode and the number of cars, the level loaded. The panes stay behind as the
/// menu's did (destroyed with "Main", their fields still read by the results).
/// </summary>
public abstract class ModeTest : RaceTest {
	protected void EnterMode(TrackInfo.Track track, int additionalParam, int stage, int season = 1, bool reversed = false, System.Action scene = null) {
		Host.LoadScene("Loader");
		Host.RunUntil(() => Application.loadedLevelName == "Main", 20);
		GameObject menu = new GameObject("Menu");
		menu.SetActive(false);
		SeasonSelectPane seasons = menu.AddComponent<SeasonSelectPane>();
		seasons.selectedSeasonNum = season;
		StageSelectPane stages = menu.AddComponent<StageSelectPane>();
		stages.selectedTrackNum = stage;
		stages.selectedTrackInfo = menu.AddComponent<TrackSelectInfo>();
		stages.selectedTrackInfo.track = track;
		stages.selectedTrackInfo.isReverse = reversed;
		stages.selectedTrackInfo.additionalParam = additionalParam;
		SeasonSelectPane.instance = seasons;
		StageSelectPane.instance = stages;

		GameObject tap = Loader.instance.tapToContinue;
		if (tap.GetComponent<LoaderClose>() == null) {
			tap.AddComponent<MeshRenderer>();
			tap.AddComponent<LoaderClose>();
		}
		Global.raceData = new RaceData(new CarInfo(CarModel.Vice, 1), 3);
		stages.AfterCarSelectSetup();
		string level = Global.raceData.trackInfo.GetTrackLevelName();
		Application.LoadLevelAsync(level);
		Host.RunUntil(() => Application.loadedLevelName == level, 20);
		if (scene != null) {
			Host.Build(scene);
		}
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
