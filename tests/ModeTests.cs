using UnityEngine;
using Xunit;

// each game mode from its start (the stage chosen, the level loaded, the countdown), its scoring, its end
// and the value the results show with the cups and gold it pays
public class ModeTests : ModeTest {
	string Text(GameObject readout) {
		return readout.GetComponent<TextMesh>().text;
	}

	// the results as shown: the value's label, each place's name and value, the cups filled, the gold paid
	void AssertFinished(string label, string results, int cups, int gold) {
		RaceFinishedOverlay overlay = control.ui.raceFinishedOverlay;
		Assert.True(overlay.gameObject.activeSelf);
		Assert.Equal(label, overlay.timeLabel.text);
		Assert.Equal(results, Results());
		Assert.Equal("+" + gold, overlay.gold.GetComponentInChildren<TextMesh>().text);
		Assert.Equal(gold, Global.goldCount);
		Assert.Equal(cups, System.Array.FindAll(overlay.winCupsFull, cup => cup.activeSelf).Length);
		Assert.Equal(earlierCups + cups, Global.cupCount);
	}

	[Fact]
	public void DuelCountsCheckpointsReachedFirst() {
		EnterMode(1);
		Assert.Equal(GameModeController.GameMode.Duel, Global.gameMode);
		Assert.Equal(2, control.cars.Length);
		Assert.True(control.ui.firstPassed_duel.activeInHierarchy);
		PassMode(0, 0);
		PassMode(1, 0);
		Assert.Equal("1", Text(control.ui.firstPassed_duel));
		PassMode(1, 1);
		PassMode(0, 1);
		Assert.Equal("1", Text(control.ui.firstPassed_duel));
		Assert.Equal(1, GameModeController.instance.opFirstPassed);
		// the third checkpoint ends the duel
		PassMode(0, 2);
		Host.RunSeconds(3);
		AssertFinished("First passed", "Ace:2;" + control.cars[1].playerName + ":1;:0;:0;", 2, 200);
	}

	[Fact]
	public void DuelLostToTheOpponentPaysNoCup() {
		EnterMode(1);
		PassMode(1, 0);
		PassMode(1, 1);
		PassMode(1, 2);
		Host.RunSeconds(3);
		AssertFinished("First passed", control.cars[1].playerName + ":3;Ace:0;:0;:0;", 0, 100);
	}

	[Fact]
	public void DominationSplitsTheTimeInFirstPlace() {
		EnterMode(3);
		Assert.True(Global.raceData.trackInfo.reversed); // on the Highway
		// behind the start line the player counts as last: the time goes to the opponent
		Host.RunSeconds(2);
		GameModeController mode = GameModeController.instance;
		Assert.Equal(0f, mode.timeAsFirst);
		Assert.Equal(Timer.FormatTime(mode.timeOponentFirst), Text(control.ui.oponentFirst_Domination));
		Assert.InRange(mode.timeOponentFirst, 2.4f, 2.8f);
		DriveTo(0, 340);
		Host.RunSeconds(30);
		Assert.Equal(Timer.FormatTime(mode.timeAsFirst), Text(control.ui.playerFirst_Domination));
		Assert.InRange(mode.timeAsFirst, 38f, 40f);
		// the Highway's finish line ends it
		Host.TriggerEnter(Object.FindObjectOfType<FinishLineController>().collider, control.cars[0].GetComponentInChildren<MeshCollider>());
		Host.RunSeconds(3);
		Assert.True(Timer.stop);
		AssertFinished("Domination time", "Ace:" + Text(control.ui.playerFirst_Domination) + ";" + control.cars[1].playerName + ":"
			+ Text(control.ui.oponentFirst_Domination) + ";:;:;", 3, 300);
	}

	[Fact]
	public void SurvivalEliminatesTheLastCar() {
		EnterMode(5);
		DriveTo(0, 440);
		DriveTo(1, 438);
		DriveTo(2, 436);
		DriveTo(3, 434);
		// only a pass by the car before last eliminates: the last car itself and the leader do nothing now
		PassMode(3, 0);
		PassMode(0, 0);
		Assert.True(control.cars[3].gameObject.activeSelf);
		PassMode(2, 1);
		Assert.False(control.cars[3].gameObject.activeSelf);
		Assert.Equal(control.cars[3].playerName + " has been eliminated", Text(control.ui.eliminatedPlayer_Survival));
		Assert.Equal("1/3", control.ui.placeDisplay.text);
		Host.RunSeconds(3);
		Assert.False(control.ui.eliminatedPlayer_Survival.activeSelf);
		PassMode(1, 2);
		PassMode(0, 3);
		Host.RunSeconds(3);
		Assert.Equal(3, GameModeController.instance.eliminatedPlayers);
		AssertFinished("Status", "Ace:Winner;" + control.cars[1].playerName + ":Eliminated;" + control.cars[2].playerName + ":Eliminated;"
			+ control.cars[3].playerName + ":Eliminated;", 3, 300);
	}

	[Fact]
	public void SurvivalEndsWhenThePlayerIsEliminated() {
		EnterMode(5);
		// the player stays behind the start line, last; the car before last passes and the player is out
		DriveTo(1, 440);
		DriveTo(2, 438);
		DriveTo(3, 436);
		PassMode(3, 0);
		Host.RunSeconds(3);
		Assert.Equal(control.cars[1].playerName + ":Winner;" + control.cars[2].playerName + ":Eliminated;"
			+ control.cars[3].playerName + ":Eliminated;Ace:Eliminated;", Results());
		AssertFinished("Status", Results(), 0, 100);
	}

	[Fact]
	public void OvertakeEndsWhenThePlayerLeads() {
		EnterMode(8);
		Host.RunSeconds(2);
		Assert.Equal(4, TrackController.instance.playerProgresses[0].currentPosition);
		Assert.InRange(Timer.timeLeft, 117f, 118f);
		DriveTo(0, 300);
		Host.Frame();
		Assert.False(Timer.isRunning);
		Assert.All(control.cars, car => Assert.False(car.gameObject.activeSelf));
		Host.RunSeconds(3);
		AssertFinished("Time left", "Ace:" + Timer.timeLeft.ToString("#.00") + ";" + control.cars[1].playerName + ":;" + control.cars[2].playerName + ":;"
			+ control.cars[3].playerName + ":;", 3, 180);
	}

	[Fact]
	public void OvertakeTimedOutFinishesThePlayerOnce() {
		EnterMode(8);
		Host.RunSeconds(110);
		Assert.Equal(0f, Timer.timeLeft);
		Assert.EndsWith("Ace:0.00;", Results());
		// one race on the Highway in the player's stats
		Assert.Equal(1, PlayerStats.timesRacedOnTracks[5]);
	}

	[Fact]
	public void LapRace3xRunsThreeLaps() {
		EnterMode(10);
		Assert.Equal(3, TrackController.instance.lapCount);
		Assert.Equal("1/3", control.ui.lapDisplay.text);
		DriveTo(1, 440);
		DriveTo(2, 436);
		DriveTo(3, 432);
		DriveTo(0, 444);
		Assert.Equal("1/4", control.ui.placeDisplay.text);
		// the others a lap behind, at higher buoys than the player: the player still leads and wins
		Pass(0, 0, 1, 2, 3, 0);
		DriveTo(0, 432);
		Assert.Equal("1/4", control.ui.placeDisplay.text);
		Assert.Equal("2/3", control.ui.lapDisplay.text);
		Pass(0, 1, 2, 3, 0);
		Assert.Equal("3/3", control.ui.lapDisplay.text);
		Pass(0, 1, 2, 3, 0);
		Host.RunSeconds(3);
		TrackController track = TrackController.instance;
		AssertFinished("time", "Ace:" + track.GetTotalTimeStringForPlayer(0) + ";:;:;:;", 3, 900);
		// the results' time swap shows the best lap instead
		Tap("SwapTimes");
		AssertFinished("best lap time", "Ace:" + track.GetBestLapTimeStringForPlayer(0) + ";:;:;:;", 3, 900);
	}

	[Fact]
	public void LapRaceCountsACarALapAheadAsAhead() {
		EnterMode(10);
		DriveTo(2, 430);
		DriveTo(3, 429);
		// an opponent a lap ahead, at a lower buoy than the player
		Pass(1, 0, 1, 2, 3, 0);
		DriveTo(1, 432);
		DriveTo(0, 440);
		Assert.Equal("2/4", control.ui.placeDisplay.text);
	}

	[Fact]
	public void EnduranceCountsDistanceUntilTheTimeRunsOut() {
		EnterMode(2);
		Assert.False(control.ui.lapDisplay.transform.parent.gameObject.activeSelf);
		// a frame that leaves the car over a unit from the last counted point counts one meter, however far it went
		for (int i = 0; i < 600; i++) {
			control.cars[0].transform.position += new Vector3(0f, 0f, i % 2 == 0 ? 3f : 0.5f);
			Host.Frame();
		}
		Assert.Equal("300m", Text(control.ui.metersStat_Endurance));
		Host.RunSeconds(60);
		Assert.Equal(0f, Timer.timeLeft);
		AssertFinished("Traveled distance", "Ace:300m;:;:;:;", 0, 40);
	}

	[Fact]
	public void BestSpeedTakesTheSpeedAtTheCheckpoint() {
		EnterMode(4);
		control.cars[0].GetComponent<Drivetrain>().velo = 30f;
		PassMode(0, 0);
		Assert.Equal("216km/h", Text(control.ui.passSpeed_BestSpeed));
		Host.RunSeconds(3);
		AssertFinished("Pass speed", "Ace:216km/h;:;:;:;", 3, 210);
	}

	[Fact]
	public void FindingsCollectedUntilTheTimeRunsOut() {
		EnterMode(6);
		for (int i = 0; i < 8; i++) {
			PassMode(0, i);
		}
		Assert.Equal("8/10", Text(control.ui.collected_Findings));
		// a finding is taken once: it is gone after the pass
		Assert.Equal(2, GameModeController.instance.GetComponentsInChildren<GameModeCheckpoint>().Length);
		Host.RunSeconds(135);
		Assert.False(control.ui.raceFinishedOverlay.gameObject.activeSelf);
		Host.RunSeconds(6);
		AssertFinished("Collected findings", "Ace:8/10 (SILVER);:;:;:;", 2, 200);
	}

	[Fact]
	public void KingOfTheHillScoresByPlace() {
		EnterMode(9);
		Assert.True(control.ui.points_Koth.activeSelf);
		DriveTo(1, 350);
		DriveTo(0, 346);
		DriveTo(2, 344);
		DriveTo(3, 343);
		// 3 points for first, 2 for second, 1 for third, once per car and checkpoint; the board sorted by points
		PassMode(1, 0);
		PassMode(0, 0);
		PassMode(0, 0);
		PassMode(2, 0);
		PassMode(3, 0);
		PassMode(0, 1);
		Assert.Equal(new[] { 4, 3, 1, 0 }, GameModeController.instance.kothPoints);
		Assert.Equal(control.cars[0].playerName, control.ui.playerName_Koth[0].text);
		Assert.Equal("4", control.ui.playerPoints_Koth[0].text);
		Assert.Equal(control.cars[1].playerName, control.ui.playerName_Koth[1].text);
		// at the player's finish the rest of the 60 points goes to the opponents
		Pass(0, 0, 1, 2, 3, 0);
		Host.RunSeconds(3);
		Assert.Equal(new[] { 4, 20, 19, 17 }, GameModeController.instance.kothPoints);
		AssertFinished("Collected points", control.cars[1].playerName + ":20;" + control.cars[2].playerName + ":19;" + control.cars[3].playerName + ":17;Ace:4;", 0, 100);
	}

	[Fact]
	public void KingOfTheHillTiedCarsEachTakeARow() {
		EnterMode(9);
		DriveTo(1, 350);
		// the others tie on no points: each still shows once, the lower car number first
		PassMode(1, 0);
		string[] names = System.Array.ConvertAll(control.cars, car => car.playerName);
		Assert.Equal(new[] { names[1], names[0], names[2], names[3] }, System.Array.ConvertAll(control.ui.playerName_Koth, name => name.text));
		// at the player's finish cars 2 and 3 tie on 19
		Pass(0, 0, 1, 2, 3, 0);
		Host.RunSeconds(3);
		Assert.Equal(names[1] + ":22;" + names[2] + ":19;" + names[3] + ":19;Ace:0;", Results());
	}

	[Fact]
	public void BestTimeIsTheLapTime() {
		EnterMode(7);
		// the Canyon's lap: the mode counts seven checkpoints of the track's eight
		TrackController track = TrackController.instance;
		Assert.Equal(7, track.checkpointCount);
		Pass(0, 0, 1, 2, 3, 4, 5, 6, 0);
		Host.RunSeconds(3);
		Assert.Equal("best " + track.GetBestLapTimeStringForPlayer(0), control.ui.bestLapDisplay.text);
		AssertFinished("time", "Ace:" + track.GetTotalTimeStringForPlayer(0) + ";:;:;:;", 3, 120);
	}

	[Fact]
	public void DesertRunsTheStagesCheckpointGroup() {
		// the classic track select's race (TrackSelectPane.RaceAction): the Desert with its second checkpoint group
		LaterLaunch(cups: earlierCups);
		Tap(Season(1));
		Global.raceData = new RaceData(new CarInfo(CarModel.BMW328iE36, 0), 3);
		Global.raceData.trackInfo = new TrackInfo(TrackInfo.Track.Desert, false, true);
		Global.raceData.trackInfo.additionalParam = 2;
		Loader.instance.gameObject.SetActive(true);
		Application.LoadLevelAsync("Desert");
		Host.RunUntil(() => Application.loadedLevelName == "Desert", 20);
		TrackCheckpoint[] all = GameController.instance.track.checkpoints;
		Host.Frame();
		control = GameController.instance;
		StartRace();
		// group 2: checkpoints 10, 11, 2, 13, 4, 7, 8, 21, 9 of the track's 21, the others gone
		TrackController track = TrackController.instance;
		Assert.Equal(9, track.checkpoints.Length);
		Assert.Same(all[9], track.checkpoints[0]);
		Assert.Same(all[8], track.checkpoints[8]);
		Assert.Equal(9, track.GetComponentsInChildren<DesertTrackCheckpoint>().Length);
		Assert.Equal("cp 0/9", control.ui.lapDisplay.text);
		Transform arrow = Object.FindObjectOfType<DesertArrow>().transform;
		float toFirst = arrow.eulerAngles.z;
		for (int i = 0; i < 9; i++) {
			Host.TriggerEnter(track.checkpoints[i].collider, control.cars[0].GetComponentInChildren<MeshCollider>());
			Host.RunSeconds(1);
			Assert.Equal("cp " + (i + 1) + "/9", control.ui.lapDisplay.text);
			if (i == 0) {
				Assert.NotEqual(toFirst, arrow.eulerAngles.z);
			}
		}
		Host.RunSeconds(3);
		AssertFinished("time", "Ace:" + track.GetTotalTimeStringForPlayer(0) + ";:;:;:;", 0, 100);
	}
}
