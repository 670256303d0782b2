using UnityEngine;

/// <summary>
/// A race as a player reaches it on a later launch: the loader has brought up "Main", the menu loads the
/// track level for Global.raceData, the level waits for the tap on "tap to continue".
/// </summary>
public abstract class RaceTest : GameTest {
	protected GameController control;

	protected RaceTest() {
		// an earlier launch ran the tutorial race: the saved player data says none is left
		Host.LoadScene("Loader");
		PlayerData.trainingRaces = 0;
		PlayerData.Save();
		Relaunch();
	}

	/// <summary> The menu's part: raceData chosen, the track level loaded as MenuController does; then its first frame. </summary>
	protected void EnterRace(CarModel car, int opponents, string level = "Monza Track") {
		Host.LoadScene("Loader");
		Host.RunUntil(() => Application.loadedLevelName == "Main", 20);
		LoaderTap();
		Global.raceData = new RaceData(new CarInfo(car, 1), opponents);
		Global.raceData.trackInfo = new TrackInfo(level);
		Application.LoadLevelAsync(level);
		Host.RunUntil(() => Application.loadedLevelName == level, 20);
		Host.Frame();
		control = GameController.instance;
	}

	// the loader scene's "tap to continue" with its art and its handler (LoaderClose), when the scene lacks them
	static void LoaderTap() {
		GameObject tap = Loader.instance.tapToContinue;
		if (tap.GetComponent<LoaderClose>() == null) {
			tap.AddComponent<MeshRenderer>();
			tap.AddComponent<LoaderClose>();
		}
	}

	/// <summary> The player taps "tap to continue": the countdown runs and the race starts. </summary>
	protected void StartRace() {
		Host.Click(Loader.instance.tapToContinue);
		Host.RunUntil(() => control.raceStarted, 600);
		Host.Frame();
	}

	/// <summary> A car drives a second, then through a checkpoint: its collider enters the checkpoint's trigger. </summary>
	protected void Pass(int car, params int[] checkpoints) {
		foreach (int checkpoint in checkpoints) {
			Host.RunSeconds(1);
			Host.TriggerEnter(TrackController.instance.checkpoints[checkpoint].collider, control.cars[car].GetComponentInChildren<MeshCollider>());
		}
	}

	/// <summary> A car moves along the track to the given buoy, a buoy a frame (the physics is not simulated). </summary>
	protected void DriveTo(int car, int buoy) {
		TrackController track = TrackController.instance;
		while (track.carsBuoys[car] != buoy) {
			int next = track.carsBuoys[car] + (buoy > track.carsBuoys[car] ? 1 : -1);
			control.cars[car].transform.position = track.buoys[next].position + Vector3.up;
			Host.Frame();
		}
	}

	/// <summary> A button of the race UI, tapped. </summary>
	protected void Tap(string button) {
		foreach (global::Button b in control.ui.GetComponentsInChildren<global::Button>(true)) {
			if (b.name == button) {
				Host.Click(b.gameObject);
			}
		}
		Host.Frame();
	}
}
