/*
 * Runs the per-mode race rules on top of the track's own checkpoint and timer logic. Init copies
 * Global.gameMode, sets up the Timer, the track and the UI for that mode, and subscribes the
 * matching handler to GameModeCheckpoint.PassedEvent. It then clones each track checkpoint into a
 * numbered GameModeCheckpoint with a ring marker. Checkpoint handlers update scores when cars
 * pass, and Update polls distance, time in first place and time-outs each frame. Each mode ends
 * through GameController.RaceFinished and StopGameModeEvents, which removes the handler Init added
 * for the current gameMode.
 */
using System;
using UnityEngine;

public class GameModeController : MonoBehaviour
{
	public static GameModeController instance;

	public enum GameMode { None = 0, Duel = 1, Endurance = 2, Domination = 3, BestSpeed = 4, Survival = 5, Findings = 6, BestTime = 7, Overtake = 8, KingOfTheHill = 9, LapRace3x = 10};

	// ============================ DUEL VARIABLES ============================ //
	public GameMode gameMode;
	/// <summary>
	/// Track checkpoints that Init clones under this object; each clone's num is its index in this
	/// array.
	/// </summary>
	public Transform[] checkpoints;
	string selectedGameMode = "SelectedGameMode";

	public GameController gameController;
	public GameObject ringPrefab;

	// DUEL
	public int firstPassed;
	string duelFirstPassed = "DuelFirstPassed";
	/// <summary>
	/// Set when any car passes checkpoint 2 in Duel; Domination's Update stops counting time once
	/// it is true.
	/// </summary>
	public bool playerFinished;
	/// <summary>
	/// Checkpoints first reached by any car other than the player, all opponents counted together.
	/// </summary>
	public int opFirstPassed;

	// ============================ ENDURANCE VARIABLES ============================ //
	Transform prevPos;
	/// <summary>
	/// The player car's transform; prevPos trails it and jumps to it after each counted unit.
	/// </summary>
	Transform carPos;
	/// <summary>
	/// Endurance distance in whole units; Init's Endurance case resets it.
	/// </summary>
	public int traveledDistance;
	string enduranceTraveledDistance = "EnduranceTraveledDistance";
	/// <summary>
	/// Latch that lets EnduranceStop finish the race only once; it also stops Update from counting
	/// distance.
	/// </summary>
	bool enduranceStop;

	// ============================ DOMINATION VARIABLES ============================ //
	string dominationTimeAsFirst = "DominationTimeAsFirst";
	string dominationOponentFirst = "DominationOponentFirst";
	/// <summary>
	/// The player's time in first place, built up per frame at a reduced rate in Update.
	/// </summary>
	public float timeAsFirst;
	/// <summary>
	/// Derived each frame as Timer.time minus timeAsFirst, clamped at zero.
	/// </summary>
	public float timeOponentFirst;

	// ============================ BEST SPEED VARIABLES ============================ //
	string bestSpeedPassedSpeed = "BestSpeedPassedSpeed";
	/// <summary>
	/// Player speed in km/h, recorded when a Best Speed checkpoint is passed.
	/// </summary>
	public int bestSpeedPassVal;

	// ============================ SURVIVAL VARIABLES ============================ //
	string eliminatedPlayer = "EliminatedPlayer";
	/// <summary>
	/// Race position that currently counts as last in Survival; starts at 4 and drops by one per
	/// elimination.
	/// </summary>
	public int last = 4;
	/// <summary>
	/// Survival ends when this reaches 3 or when the player is the car eliminated.
	/// </summary>
	public int eliminatedPlayers;
	/// <summary>
	/// Zero-based position, set for each car just before its RaceFinished call in SurvivalStop.
	/// </summary>
	public int finishPlace;
	/// <summary>
	/// Object that HideElement deactivates when its delayed Invoke runs.
	/// </summary>
	GameObject elementToHide;

	// ============================ FINDINGS VARIABLES ============================ //
	string findingsCollectedFindings = "CollectedFindings";
	/// <summary>
	/// Findings checkpoints passed, shown out of 10; Init resets it.
	/// </summary>
	public int collectedFindings;
	public GameObject[] findings;
	int currFindingIndex;
	bool findingPassed;
	/// <summary>
	/// Latch that lets the Findings time-out finish the race only once.
	/// </summary>
	bool findingsTimesUp;

	// ============================ BEST TIME VARIABLES ============================ //

	// ============================ OVERTAKE VARIABLES ============================ //
	bool overtakeIsFirst;
	/// <summary>
	/// Update checks Overtake results only after OvertakeControll sets this.
	/// </summary>
	bool overtakeCheckStart;

	// ============================ KING OF THE HILL VARIABLES ============================ //
	string kothCollectedPoints = "CollectedPoints";
	/// <summary>
	/// Points per car id; Init allocates four slots.
	/// </summary>
	public int[] kothPoints;
	public bool playerPassedStart;
	int[] order;

	// ============================ LAP RACE 3X - REUSES NORMAL VARIABLES ============================ //
	// ============================ NORMAL RACE - REUSES NORMAL VARIABLES ============================ //

	public void Init()
	{
		// Global
		instance = this;
		// Copied here so StopGameModeEvents removes the same handler that the switch below
		// subscribes.
		gameMode = Global.gameMode;
		selectedGameMode = "GameMode: " + gameMode.ToString();
		duelFirstPassed = "firstPassed: " + firstPassed.ToString();

		// Check these .. not null exception is thrown randomly from below
		gameController = GameController.instance;
		switch(gameMode)
		{
			// ============================ DUEL ============================ //
			case GameMode.Duel:
			{
				GameModeCheckpoint.PassedEvent += CheckpointPassed_Duel;
				// In Duel the track's own checkpoints stop reporting to TrackController;
				// CheckpointPassed_Duel forwards the cloned checkpoints' passes instead.
				TrackCheckpoint.PassedEvent -= TrackController.instance.CheckpointPassed;
				playerFinished = false;
				firstPassed = 0;
				opFirstPassed = 0;

				// Reset values for UI elements
				UIControl.instance.ResetForDuel();
			}
			break;

			// ============================ ENDURANCE ============================ //
			case GameMode.Endurance:
			{
				// Removes the marker left by an earlier Init, so a restart does not leave extra
				// objects behind.
				if(prevPos != null)
				{
					Destroy(prevPos.gameObject);
				}

				// The distance marker starts at the player car (cars[0]); Update measures the
				// car's movement from it.
				prevPos = new GameObject("PrevPos").transform;
				gameController = GameController.instance;
				carPos = gameController.cars[0].transform;
				prevPos.transform.position = carPos.position;

				enduranceStop = false;
				traveledDistance = 0;
				enduranceTraveledDistance = traveledDistance.ToString();

				Timer.inverseCount = true;
				// Counts down from 90 seconds.
				Timer.timeLimit = Timer.timeLeft = 90f;
				Timer.stop = false;

				// Lap count is raised to 999 before the car setup is reinitialised, and the lap
				// displays are hidden because this mode is scored by distance.
				TrackController.instance.lapCount = 999;
				GameController.instance.ReinitCarsSetup();

				Timer.instance.Reset();
				Timer.instance.UpdateDisplay();
				UIControl.instance.lapDisplay.gameObject.transform.parent.gameObject.SetActive(false);
				UIControl.instance.bestLapDisplay.gameObject.SetActive(false);
			}
			break;

			// ============================ DOMINATION ============================ //
			case GameMode.Domination:
			{
				// Enable abilities in Timer class
				Timer.stop = false;
				// Counts up; Update splits Timer.time between the player's time in first and the
				// opponents'.
				Timer.instance.Reset();
				Timer.inverseCount = false;
				timeAsFirst = 0f;
			}
			break;

			// ============================ BEST SPEED ============================ //
			case GameMode.BestSpeed:
			{
				// Best Speed ends on the first checkpoint pass, so the lap and time panels are
				// hidden.
				GameModeCheckpoint.PassedEvent += CheckpointPassed_BestSpeed;
				UIControl.instance.lapDisplay.gameObject.transform.parent.gameObject.SetActive(false);
				UIControl.instance.bestLapDisplay.gameObject.SetActive(false);
				UIControl.instance.timeDisplay.gameObject.transform.parent.gameObject.SetActive(false);

				bestSpeedPassVal = 0;
				bestSpeedPassedSpeed = "Best passed speed = 0";
			}
			break;
			case GameMode.Survival:
			{
				GameModeCheckpoint.PassedEvent += CheckpointPassed_Survival;

				// Enable abilities in Timer class as these use the singleton time display
				Timer.stop = false;
				Timer.inverseCount = false;
				Timer.instance.Reset();

				// Four cars are assumed, so last place starts at position 4.
				last = 4;
				eliminatedPlayers = 0;
				finishPlace = 0;

			}
			break;
			case GameMode.Findings:
			{
				findingsCollectedFindings = "Collected findings: 0";
				collectedFindings = 0;
				findingsTimesUp = false;

				GameModeCheckpoint.PassedEvent += CheckpointPassed_Findings;

				// Counts down from 180 seconds; Update ends the mode when timeLeft reaches zero.
				Timer.inverseCount = true;
				Timer.timeLimit = Timer.timeLeft = 180f;
				Timer.stop = false;
				Timer.instance.UpdateDisplay();
				Timer.instance.Reset();
			}
			break;
			case GameMode.BestTime:
			{
				// Append another checkpoint to the group - this is how the best time ingame is saved in the fastest lap ui text obj
				TrackController.instance.checkpointCount = 7; // We get [6] elements but [6] is triggered only the second time we hit [0] - dumb but t's how old system works
				// Array.Resize copies the entries into a new array, adds null slots and replaces
				// TrackController's reference.
				Array.Resize(ref TrackController.instance.checkpoints, 8);

				Timer.stop = false;
				Timer.inverseCount = false;
				Timer.instance.Reset();
				Timer.instance.UpdateDisplay();
			}
			break;
			case GameMode.Overtake:
			{
				//For level start Invoked in OvertakeControll so start doesn't change to fast
				Timer.inverseCount = true;
				// 120-second countdown; Update ends the mode when the player reaches first or time
				// runs out.
				Timer.timeLimit = Timer.timeLeft = 120f;
				Timer.instance.Reset();
				Timer.stop = false;
				Timer.instance.UpdateDisplay();
				overtakeIsFirst = false;
				// A zero-delay Invoke still defers OvertakeControll to a later frame rather than
				// running it now.
				Invoke("OvertakeControll", 0f);
			}
			break;
			case GameMode.KingOfTheHill:
			{
				GameModeCheckpoint.PassedEvent += CheckpointPassed_KingOfTheHill;
				kothCollectedPoints = "Collected points: 0";
				// Four slots, indexed by car id, all starting at zero points.
				kothPoints = new int[4];

				// Init KOTH EOR playernames
				for(int i = 0; i < GameController.instance.cars.Length; i++)
				{
					UIControl.instance.playerName_Koth[i].text = GameController.instance.cars[i].playerName;
				}
			}
			break;
			case GameMode.LapRace3x:
			{
				// Three laps; the track refreshes its lap setup before the cars are reinitialised.
				TrackController.instance.lapCount = 3;
				TrackController.instance.UpdateLapsOnInit();
				GameController.instance.ReinitCarsSetup();

				Timer.stop = false;
				Timer.inverseCount = false;
				Timer.instance.Reset();
				Timer.instance.UpdateDisplay();
			}
			break;
		}

		// Each track checkpoint is cloned under this object, with its TrackCheckpoint replaced by
		// a GameModeCheckpoint numbered by index, so passes raise PassedEvent for the mode
		// handlers.
		for(int i = 0; i < checkpoints.Length; i++)
		{
			GameObject cp = Instantiate(checkpoints[i].gameObject) as GameObject;
			cp.transform.parent = this.gameObject.transform;
			// Destroy takes effect at the end of the frame, so both components briefly exist on
			// the clone.
			Destroy(cp.GetComponent<TrackCheckpoint>());
			// AddComponent runs the checkpoint's Awake at once, which in King of the Hill reads
			// GameController.instance.cars.
			cp.AddComponent<GameModeCheckpoint>();
			cp.GetComponent<GameModeCheckpoint>().num = i;
			
			GameObject ring = Instantiate(ringPrefab) as GameObject;
			// The ring's collider is removed so that only the checkpoint's own trigger reports
			// cars.
			Destroy(ring.collider);
			ring.transform.parent = cp.transform;
			ring.transform.localPosition = new Vector3(-5f, -1f, 0f);
			ring.transform.localRotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
			
			// Duel and Survival stretch the ring, Best Speed makes it taller, and other modes keep
			// the prefab scale.
			if(gameMode == GameMode.Duel || gameMode == GameMode.Survival)
				ring.transform.localScale = new Vector3(28.53f, 9.17f, 0f);
			if(gameMode == GameMode.BestSpeed)
				ring.transform.localScale = new Vector3(28.53f, 17.018f, 0f);
				
		}

		// This object now parents every cloned checkpoint, so the track's scale is applied to all
		// of them.
		gameObject.transform.localScale = TrackController.instance.transform.localScale;
	}

	/// <summary>
	/// Called through Invoke from Init; it turns on the Overtake result check in Update.
	/// </summary>
	public void OvertakeControll()
	{
		overtakeCheckStart = true;
	}

	/// <summary>
	/// Counts who reaches each checkpoint first. The player (car 0) feeds firstPassed and the duel
	/// display, and any other car feeds opFirstPassed. Example: if the player is first at
	/// checkpoints 0 and 1 and an opponent is first at 2, firstPassed is 2 and opFirstPassed is 1.
	/// A pass of checkpoint 2 by any car sets playerFinished.
	/// </summary>
	public void CheckpointPassed_Duel(int carID, int checkpointNum, bool alreadyPassed)
	{
		if(carID == 0 && alreadyPassed == false)
		{
			firstPassed += 1;
			UIControl.instance.firstPassed_duel.GetComponent<TextMesh>().text = firstPassed.ToString();
			duelFirstPassed = ("firstPassed: " + firstPassed.ToString());
		}
		else if(alreadyPassed == false)
		{
			opFirstPassed += 1;
		}

		if(checkpointNum == 2)
		{
			// End of the race
			playerFinished = true;
		}

		// Every pass is forwarded so track progress stays updated, since Init removed the track's
		// own subscription in Duel.
		TrackController.instance.CheckpointPassed(carID, checkpointNum);
	}

	/// <summary>
	/// Records the player's speed, not the passing car's, and then ends the mode.
	/// </summary>
	public void CheckpointPassed_BestSpeed(int carID, int checkpointNum, bool alreadyPassed)
	{
		// Drivetrain velo times 2 and 3.6, rounded; example: velo 10 gives 72 km/h.
		bestSpeedPassVal = (int)(Mathf.Round(gameController.cars[0].gameObject.GetComponent<Drivetrain>().velo * 2f * 3.6f));
		UIControl.instance.passSpeed_BestSpeed.GetComponent<TextMesh>().text = bestSpeedPassVal.ToString() + "km/h";

		BestSpeedStop();
	}

	/// <summary>
	/// When the car in the second-to-last position passes a checkpoint, the car in the last
	/// position is eliminated. Example: with last = 4, a pass by the car in position 3 disables the
	/// car in position 4, last becomes 3 and positions are recomputed. The mode stops when the
	/// player is eliminated or three cars are out.
	/// </summary>
	public void CheckpointPassed_Survival(int carID, int checkpointNum, bool alreadyPassed)
	{
		if(TrackController.instance.playerProgresses[carID].currentPosition == (last -1))
		{
			for(int i = 0; i < TrackController.instance.playerProgresses.Length; i++)
			{
				if(TrackController.instance.playerProgresses[i].currentPosition == last)
				{
					gameController.cars[i].gameObject.SetActive(false);
					last--;
					eliminatedPlayers++;
					TrackController.instance.UpdatePosForSurvival();

					UIControl.instance.eliminatedPlayer_Survival.GetComponent<TextMesh>().text = gameController.cars[i].playerName + " has been eliminated";
					UIControl.instance.eliminatedPlayer_Survival.SetActive(true);
					elementToHide = UIControl.instance.eliminatedPlayer_Survival;
					// HideElement clears the message after 4 seconds; a later elimination reuses
					// the same object.
					instance.Invoke("HideElement", 4f);

					if(i == 0 || eliminatedPlayers == 3)
					{
						SurvivalStop();
					}
					// Only one car is eliminated per pass.
					break;
				}
			}
		}
	}

	/// <summary>
	/// Every reported pass counts, whichever car made it; in Findings the checkpoint deactivates
	/// itself after its first pass.
	/// </summary>
	public void CheckpointPassed_Findings(int carID, int checkpointNum, bool alreadyPassed)
	{
		collectedFindings++;
		UIControl.instance.collected_Findings.GetComponent<TextMesh>().text = collectedFindings.ToString() + "/10";
	}

	/// <summary>
	/// Awards points by race position on a car's first pass of a checkpoint: 3 for first, 2 for
	/// second, 1 for third, none otherwise. The leaderboard is then rewritten, with each car placed
	/// in the row equal to the number of other cars holding more points, or as many with a lower car
	/// id. Example: with points {6, 3, 6, 0}, car 0 goes to row 0, car 2 to row 1, car 1 to row 2 and
	/// car 3 to row 3.
	/// </summary>
	public void CheckpointPassed_KingOfTheHill(int carID, int checkpointNum, bool alreadyPassed)
	{
		if(TrackController.instance.playerProgresses[carID].currentPosition == 1)
		{
			kothPoints[carID]	+= 3;
		}
		else if(TrackController.instance.playerProgresses[carID].currentPosition == 2)
		{
			kothPoints[carID]	+= 2;
		}
		else if(TrackController.instance.playerProgresses[carID].currentPosition == 3)
		{
			kothPoints[carID] += 1;
		}

		// Writes the passing car's row by car id; the ranking loop below then overwrites the rows.
		UIControl.instance.playerName_Koth[carID].text = GameController.instance.cars[carID].playerName;
		UIControl.instance.playerPoints_Koth[carID].text =  kothPoints[carID].ToString();

		// Sort all players by points
		for(int i = 0; i < GameController.instance.cars.Length; i++)
		{
			int curCar = i;
			int place = 0;

			for(int j = 0; j < kothPoints.Length; j++)
			{
				if(j != curCar && (kothPoints[j] > kothPoints[curCar] || kothPoints[j] == kothPoints[curCar] && j < curCar))
				{
					place++;
					continue;
				}
			}

			UIControl.instance.playerName_Koth[place].text = GameController.instance.cars[curCar].playerName;
			UIControl.instance.playerPoints_Koth[place].text = kothPoints[curCar].ToString();
		}
	}

	/// <summary>
	/// Target of the delayed Invoke set in CheckpointPassed_Survival.
	/// </summary>
	void HideElement()
	{
		if(elementToHide != null)
		{
			elementToHide.SetActive(false);
		}
	}

	/// <summary>
	/// The enduranceStop latch turns repeat calls into no-ops and also stops Update's distance
	/// counting.
	/// </summary>
	public void EnduranceStop()
	{
		if(enduranceStop == false)
		{
			enduranceStop = true;
			gameController.RaceFinished(0);
			StopGameModeEvents();
		}
	}

	/// <summary>
	/// Has no latch, so each call reports the player as finished again.
	/// </summary>
	public void BestSpeedStop()
	{
		GameController.instance.RaceFinished(0);
		StopGameModeEvents();
	}

	/// <summary>
	/// Finishes every car in turn: finishPlace is set to the car's zero-based position before
	/// RaceFinished(i), then the car is hidden. Example: a car in position 2 finishes with
	/// finishPlace 1.
	/// </summary>
	public void SurvivalStop()
	{
		for(int i = 0; i < gameController.cars.Length; i++)
		{
			finishPlace = TrackController.instance.playerProgresses[i].currentPosition - 1;
			gameController.RaceFinished(i);
			gameController.cars[i].gameObject.SetActive(false);
		}
		StopGameModeEvents();
		// Set only after every car is finished and the handler is removed.
		GameController.instance.survivalPlayerFinished = true;
	}

	/// <summary>
	/// Runs Init again, after removing the checkpoints the earlier Init cloned; a counter is reset
	/// only if Init's case for the mode resets it.
	/// </summary>
	public void Restart()
	{
		foreach(GameModeCheckpoint cp in GetComponentsInChildren<GameModeCheckpoint>(true))
			Destroy(cp.gameObject);
		Init();
	}

	/// <summary>
	/// Only modes that subscribe a handler in Init have a case here; Endurance, Domination,
	/// BestTime, Overtake and LapRace3x add none.
	/// </summary>
	public void StopGameModeEvents()
	{
		switch(gameMode)
		{
			case GameMode.Duel:
			{
				GameModeCheckpoint.PassedEvent -= CheckpointPassed_Duel;
			}
			break;
			case GameMode.BestSpeed:
			{
				GameModeCheckpoint.PassedEvent -= CheckpointPassed_BestSpeed;
			}
			break;
			case GameMode.Survival:
			{
				GameModeCheckpoint.PassedEvent -= CheckpointPassed_Survival;
			}
			break;
			case GameMode.Findings:
			{
				GameModeCheckpoint.PassedEvent -= CheckpointPassed_Findings;
			}
			break;
			case GameMode.KingOfTheHill:
			{
				GameModeCheckpoint.PassedEvent -= CheckpointPassed_KingOfTheHill;
			}
			break;
		}
	}

	/// <summary>
	/// PassedEvent is static, so without this the event would keep calling handlers on a destroyed
	/// instance.
	/// </summary>
	void OnDestroy()
	{
		StopGameModeEvents();
	}

	// ============================ OLD GOOD GUI ============================ //
	void OnGUI()
	{
	}

	void Update()
	{
		// Nothing below runs while PlayerData.trainingRaces is above zero.
		if(PlayerData.trainingRaces > 0)
			return;

		// ================== ENDURANCE ================== //
		if(Global.gameMode == GameMode.Endurance && enduranceStop == false)
		{
			// Adds 1 whenever the car is more than one unit from prevPos, which then jumps to the
			// car; example: a frame that moves the car 3 units adds only 1.
			if(Vector3.Distance(prevPos.position, carPos.position) > 1f)
			{
				// Calculate current position
				prevPos.transform.position = carPos.position;
				traveledDistance += 1;
				enduranceTraveledDistance = (traveledDistance.ToString()) + "m";
				UIControl.instance.metersStat_Endurance.GetComponent<TextMesh>().text = enduranceTraveledDistance;
			}
		}
		// ================== DOMINATION ================== //
		else if(Global.gameMode == GameMode.Domination)
		{
			// Count time of player first and set it to a global variable
			if(TrackController.instance.playerProgresses[0].currentPosition == 1 && instance.playerFinished == false && Timer.isRunning == true)
			{
				// Time in first grows at 1.3/1.5 of real time, about 0.867; example: 60 s in first
				// adds about 52 s.
				timeAsFirst += Time.deltaTime * 1.3f / 1.5f;
				dominationTimeAsFirst = ((int)timeAsFirst).ToString() + "s";
				UIControl.instance.playerFirst_Domination.GetComponent<TextMesh>().text = Timer.FormatTime(timeAsFirst);
			}
			else if(instance.playerFinished == false && Timer.isRunning == true)
			{
				// The opponents get the rest of the total timer; example: Timer.time 60 with
				// timeAsFirst 52 gives 8.
				timeOponentFirst = Timer.time - timeAsFirst;

				// Sometimes seems to go to -0,01 and then onwards so this is a quick fix for it
				if(timeOponentFirst < 0f)
					timeOponentFirst = 0f;

				dominationOponentFirst = ((int)timeOponentFirst).ToString() + "s";
				UIControl.instance.oponentFirst_Domination.GetComponent<TextMesh>().text = Timer.FormatTime(timeOponentFirst);
			}
		}
		// ================== FINDINGS ================== //
		else if(Global.gameMode == GameMode.Findings)
		{
			// Fires once, when the Findings countdown runs out.
			if(Timer.timeLeft <= 0 && findingsTimesUp == false)
			{
				findingsTimesUp = true;
				GameController.instance.RaceFinished(0);
				StopGameModeEvents();
			}
		}
		// ================== OVERTAKE ================== //
		else if(Global.gameMode == GameMode.Overtake && overtakeCheckStart == true)
		{
			// Get results
			if((TrackController.instance.playerProgresses[0].currentPosition == 1 && overtakeIsFirst == false) ||
			   Timer.timeLeft <= 0)
			{
				// Stop
				for(int i = 0; i < GameController.instance.cars.Length; i++)
				{
					// Reached when the player first gets to position 1 or the countdown ends; all
					// cars are hidden before results are sent.
					GameController.instance.cars[i].gameObject.SetActive(false);
				}
				// Clearing this makes the result block run only once.
				overtakeCheckStart = false;
				overtakeIsFirst = true;
				Timer.instance.Stop();
				GameController.instance.RaceFinished(0);
				// If the player is first, opponents get positions 2, 3 and 4 by car index before
				// finishing; otherwise cars 1 to 3 finish with the positions they already hold.
				if(TrackController.instance.playerProgresses[0].currentPosition == 1)
				{
					for(int i = 1; i < GameController.instance.cars.Length; i++)
					{
						TrackController.instance.playerProgresses[i].currentPosition = i+1;
						GameController.instance.RaceFinished(i);
					}
				}
				else
				{
					GameController.instance.RaceFinished(1);
					GameController.instance.RaceFinished(2);
					GameController.instance.RaceFinished(3);
				}
			}
		}
	}
}
