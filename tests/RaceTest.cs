using UnityEngine;

/// <summary>
/// A race as a player reaches it on a later launch: the season screen (MenuTest.LaterLaunch), a season
/// chosen, then the menu loads the track level for Global.raceData; the level waits for the tap on "tap to
/// continue".
/// </summary>
public abstract class RaceTest : MenuTest {
	protected GameController control;

	protected void EnterRace(CarModel car, int opponents, string level = "Monza Track") {
		LaterLaunch();
		Tap(Season(1));
		LoadTrack(car, opponents, level);
	}

	/// <summary>
	/// The menu's part, as its car select does: raceData (with sameCars the opponents drive the player's car, as in the
	/// tutorial's races), the loader shown, the track level loaded; then its first frame.
	/// </summary>
	protected void LoadTrack(CarModel car, int opponents, string level = "Monza Track", bool reversed = false, bool sameCars = false) {
		Global.playerCarModel = car;
		Global.raceData = new RaceData(new CarInfo(car, 1), opponents);
		if (sameCars) {
			Global.raceData.EqualizeOpponents();
		}
		Global.raceData.trackInfo = new TrackInfo(level, reversed);
		Loader.instance.gameObject.SetActive(true);
		Application.LoadLevelAsync(level);
		Host.RunUntil(() => Application.loadedLevelName == level, 20);
		Host.Frame();
		control = GameController.instance;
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

	/// <summary> A car moves along the track to the given buoy, a buoy a frame, facing the way of the race (the physics is not simulated). </summary>
	protected void DriveTo(int car, int buoy) {
		TrackController track = TrackController.instance;
		while (track.carsBuoys[car] != buoy) {
			int next = track.carsBuoys[car] + (buoy > track.carsBuoys[car] ? 1 : -1);
			control.cars[car].transform.position = track.buoys[next].position + Vector3.up;
			control.cars[car].transform.rotation = track.buoys[next].rotation;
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
