/*
 * Runs one race scene from setup to exit. Awake makes this the shared instance, sets the frame
 * rate and time scale, and builds a debug race when no race data was passed in. The Start
 * coroutine spawns the track and cars from Global.raceData and creates the game-mode object. It
 * then aims the cameras and speed display at car 0, the player's car, and runs either the tutorial
 * entry flow or the tap-to-continue loader. StartCountdown or StartRaceWithDelay schedules
 * StartRace, which enables the cars and the timer. RaceFinished fills the results overlay for each
 * game mode, and Restart and QuitToMain reset state and then reload this scene or load Main.
 */
using UnityEngine;
using System.Collections;


public class GameController : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake. RaceFinished reaches the cars through it as well as through the field.
	/// </summary>
	public static GameController instance;

	private CarResourceManager carResources;

	public TrackController track;	// holds scene reference to the dynamic track
	public Timer timer;          // Reference to the Timer object, used to tell the score.
	public Car [] cars;				// Scene references to the cars.

	public CarCamerasController camControl;
	public GameObject auxCam;	// Reference to the auxiliary camera.
	public UIControl ui;

	// Values internal to GameControl
	private int racersFinishedNum = 0; // Number of racers that are finished.
	private bool playerFinished = false; // Whether the player has driven through the finish line.

	/// <summary>
	/// LoadRace picks one of these three prefabs: the tutorial prefab while training races remain,
	/// otherwise the reversed or normal track by trackInfo.reversed.
	/// </summary>
	public Object normalTrackPrefab;
	public Object reverseTrackPrefab;
	public Object tutorialPrefab;

	public PhysicMaterial wallMaterial;

	private SettingsMenu settings;

	public HelpController helpController;
	public FirstTimeHelp firstTimeHelp;

	public GameObject gameModePrefab;

	/// <summary>
	/// Becomes true when StartRace runs.
	/// </summary>
	public bool raceStarted;

	/// <summary>
	/// While true, every call to RaceFinished returns at once, before any overlay, counter or save
	/// work.
	/// </summary>
	public bool survivalPlayerFinished;

	// Use this for initialization
	void Awake () {
		MIVEFEN.Rater.Standard.StandardRaterBase<StandardRater>.Instance.IncrementGameCount();

		instance = this;
		SeasonSelectPane.backFromGame = true;
		Application.targetFrameRate = 60;

		// The scene was opened without race data from the menu, so a stand-alone race is built and
		// the rest of Awake and Start can read Global.raceData.
		if (Global.raceData == null) {
			CreateDebugRace();
		}

		ui.Init (this);
		carResources = CarResourceManager.Create(transform);


		Handheld.ClearShaderCache();

		// Game time runs 1.5 times faster than real time. With a fixed step of 0.01 game seconds,
		// physics takes about 150 steps per real second.
		Time.timeScale = 1.5f;
		Time.fixedDeltaTime = 0.01f;

		settings = GetComponentInChildren<SettingsMenu>();

		if (MenuController.isTrialRace) {
			Camera.main.GetComponent<CarCameras>().enabled = true;
		}

		// Set here, before Start passes it through LoadRace to track.Init.
		Global.raceData.trackInfo.lapOverride = 1;
	}

	void CreateDebugRace() {
		// The track comes from the current level name, and the car array is resized to four slots
		// so LoadCars has indices 0 to 3.
		Global.raceData = new RaceData(new TrackInfo(Application.loadedLevelName, false, true));
		Global.raceData.trackInfo.additionalParam = 1;
		System.Array.Resize(ref Global.raceData.carInfos, 4);
	}

	/// <summary>
	/// The order matters: LoadRace must fill cars before SetupCars, the game mode, the cameras and
	/// the speed display use it.
	/// </summary>
	IEnumerator Start() {
		Global.LateInit();

		LoadRace(Global.raceData);
		track.SetupCars(cars);
		GameModeSetup();
		camControl.SetCamera(0, cars[0].transform, true);

		auxCam.GetComponent<CarCameras>().target = cars[0].transform;
		auxCam.SetActive(false);

		ui.speedDisplay.Init(cars[0].GetComponent<Drivetrain>());

		// Tutorial path. It waits for the entry interstitial to cache, but only when online and
		// not premium, then waits for the privacy policy to close and starts the tutorial.
		if (PlayerData.trainingRaces > 0) {
			// The timeout counts down by Time.deltaTime, which is scaled by timeScale 1.5, so 5
			// game seconds is about 3.3 real seconds.
			float timeout = 5;

			if (Device.IsConnected() && !PlayerData.premiumVersion) {
				while (!MIVEFEN.Ads.AdManagerBase<AdManager>.Instance.IsEntryInterstitialCached() && timeout > 0) {
					timeout -= Time.deltaTime;
					yield return null;
				}
			}

			Loader.instance.privacyPolicy.gameObject.SetActive(true);

			while (!Loader.instance.privacyClosed) {
				yield return null;
			}

			// When the entry ad shows, TutorialLoaded is passed as its callback. When it does not,
			// the tutorial is started here directly.
			if (MIVEFEN.Ads.AdManagerBase<AdManager>.Instance.TryShowEntry(Loader.instance.TutorialLoaded)) {
				
			} else {
				Loader.instance.TutorialLoaded();
			}

			yield return null;
			yield return null;
			yield return null;
		}
		else {
			// Non-tutorial path: the loader waits for a tap instead of starting the race itself.
			EnableNewLoader();
		}

		AnalyticsManager.EnteredGame();
		yield return null;
	}

	void EnableNewLoader() {
		iTween.FadeTo(Loader.instance.spinner, iTween.Hash("alpha", 0f, "time", SeasonSelectPane.moveTime / 2));
		Loader.instance.boxCollider.enabled = true;
		Loader.instance.tapToContinue.SetActive(true);
		// Alpha starts at 0 so the fade to 1 that follows begins from invisible. Both fades take
		// half of SeasonSelectPane.moveTime.
		Loader.instance.tapToContinue.renderer.material.color = new Color(1f,1f,1f,0);
		iTween.FadeTo(Loader.instance.tapToContinue, iTween.Hash("alpha", 1f, "time", SeasonSelectPane.moveTime / 2));
	}


	/// <summary>
	/// Switches from the driving camera to a track-specific intro camera for the countdown.
	/// StartRace turns the same cameras off under the same conditions, so any change here must be
	/// mirrored there. Monza's intro applies only outside trial races, while Country and Canyon
	/// always use theirs.
	/// </summary>
	public void StartCountdown() {
		if (!MenuController.isTrialRace) {
			Camera.main.GetComponent<CarCameras>().enabled = false;
		}

		if (Global.raceData.trackInfo.track == TrackInfo.Track.Monza && !MenuController.isTrialRace) {
			if (!Global.raceData.trackInfo.reversed) {
				Camera.main.GetComponent<MainCam>().monzaCam.SetActive(true);
			}
			else {
				Camera.main.GetComponent<MainCam>().aznomCam.SetActive(true);
			}
		}

		if (Global.raceData.trackInfo.track == TrackInfo.Track.Country) {
			if (!Global.raceData.trackInfo.reversed) {
				Camera.main.GetComponent<MainCam>().countryCam.SetActive(true);
			}
			else {
				Camera.main.GetComponent<MainCam>().highwayCam.SetActive(true);
			}
		}

		if (Global.raceData.trackInfo.track == TrackInfo.Track.Canyon) {
			Camera.main.GetComponent<MainCam>().canyonCam.SetActive(true);
		}

		// The UI camera stays off during the countdown and StartRace turns it back on.
		UIControl.instance.camera.enabled = false;
		this.Invoke(StartRace, 4);

		ui.PlayCountdown();
	}

	// reinit cars after race reload because now we create cars before this init
	public void ReinitCarsSetup() {
		track.SetupCars(cars);
	}

	/// <summary>
	/// Runs only when the scene assigns a gameModePrefab. That prefab is replaced by a Resources
	/// prefab chosen by Global.gameMode, and is kept for any mode with no case here. The result is
	/// instantiated and its controller initialised.
	/// </summary>
	void GameModeSetup() {
		if (gameModePrefab != null) {
			switch (Global.gameMode) {
			case GameModeController.GameMode.Duel:
				gameModePrefab = Resources.Load("GameModes/CountryDuel") as GameObject;
				break;
			case GameModeController.GameMode.Domination:
				gameModePrefab = Resources.Load("GameModes/HighwayDomination") as GameObject;
				break;
			case GameModeController.GameMode.Survival:
				gameModePrefab = Resources.Load("GameModes/CountrySurvival") as GameObject;
				break;
			case GameModeController.GameMode.Endurance:
				gameModePrefab = Resources.Load("GameModes/MonzaEndurance") as GameObject;
				break;
			case GameModeController.GameMode.BestSpeed:
				gameModePrefab = Resources.Load("GameModes/BestSpeed") as GameObject;
				break;
			case GameModeController.GameMode.Findings:
				gameModePrefab = Resources.Load("GameModes/MonzaFindings") as GameObject;
				break;
			case GameModeController.GameMode.KingOfTheHill:
				gameModePrefab = Resources.Load("GameModes/MonzaKingOfTheHill") as GameObject;
				break;
			case GameModeController.GameMode.BestTime:
				gameModePrefab = Resources.Load("GameModes/CanyonBestTime") as GameObject;
				break;
			case GameModeController.GameMode.Overtake:
				gameModePrefab = Resources.Load("GameModes/HighwayOvertake") as GameObject;
				break;
			case GameModeController.GameMode.LapRace3x:
				gameModePrefab = Resources.Load("GameModes/CountryLapRace3x") as GameObject;
				break;
			}
			GameObject g = Instantiate(gameModePrefab) as GameObject;
			g.GetComponent<GameModeController>().Init();
		}
	}

	/// <summary>
	/// Same four-second start as StartCountdown but without the intro-camera swap. Pedal help
	/// follows 3 seconds after the start, so 7 after the call, and the first-time help begins at
	/// once.
	/// </summary>
	public void StartRaceWithDelay() {
		float delay = 4;
		this.Invoke(StartRace, delay);
		ui.PlayCountdown();

		Invoke("HelpPedalsStart", delay + 3);
		firstTimeHelp.Init();
	}

	void HelpPedalsStart() {
		helpController.Init();
		helpController.HelpPedalsStart();
	}

	/// <summary>
	/// Desert reuses the track already in the scene. Any other track replaces it with a spawned
	/// prefab. Example: with trainingRaces at 1 the tutorial prefab is used, whatever reversed
	/// says.
	/// </summary>
	void LoadRace(RaceData raceData) {
		// Track
		if(raceData.trackInfo.track != TrackInfo.Track.Desert) {
			if (track) {
				Destroy(track.gameObject);
			}

			track = CreationHelper.SpawnLocal<TrackController>(
				PlayerData.trainingRaces > 0 ? tutorialPrefab : raceData.trackInfo.reversed ? reverseTrackPrefab : normalTrackPrefab
				);
		}
		track.Init(this, raceData.trackInfo.lapOverride);

		// Cars
		LoadCars(raceData.carInfos);
	}

	void LoadCars(CarInfo[] carInfos) {
		// An offline tutorial race gets only the player's car. Example: with 4 car infos, offline
		// training gives an array of length 1, and online gives length 4 with cars 1 to 3 spawned
		// as non-player cars.
		bool isFirstTimeRace = !Device.IsConnected() && PlayerData.trainingRaces > 0;

		cars = new Car[isFirstTimeRace?1:carInfos.Length];
		cars[0] = carResources.SpawnCar(0, carInfos[0], true);

		if (!isFirstTimeRace) {
			for (int carIdx = 1; carIdx < carInfos.Length; carIdx++) {
				cars[carIdx] = carResources.SpawnCar(carIdx, carInfos[carIdx], false);
			}
		}
	}

	/// <summary>
	/// Undoes the countdown camera setup from StartCountdown, then lets the cars drive.
	/// </summary>
	void StartRace() {
		Camera.main.GetComponent<CarCameras>().enabled = true;

		if (Global.raceData.trackInfo.track == TrackInfo.Track.Monza && !MenuController.isTrialRace) {
			if (!Global.raceData.trackInfo.reversed) {
				Camera.main.GetComponent<MainCam>().monzaCam.SetActive(false);
			}
			else {
				Camera.main.GetComponent<MainCam>().aznomCam.SetActive(false);
			}
		}

		if (Global.raceData.trackInfo.track == TrackInfo.Track.Country) {
			if (!Global.raceData.trackInfo.reversed) {
				Camera.main.GetComponent<MainCam>().countryCam.SetActive(false);
			}
			else {
				Camera.main.GetComponent<MainCam>().highwayCam.SetActive(false);
			}
		}

		if (Global.raceData.trackInfo.track == TrackInfo.Track.Canyon) {
			Camera.main.GetComponent<MainCam>().canyonCam.SetActive(false);
		}

		UIControl.instance.camera.enabled = true;
		raceStarted = true;
		// Cars cannot be driven until their CarController is enabled here.
		for (int i = 0; i < cars.Length; i++) {
			cars[i].GetComponent<CarController>().enabled = true;
		}

		timer.Run();

		ui.SetForRaceStarted();
	}

	/// <summary>
	/// Duel and Domination set this when the player wins, so the opponent's overlay gets the other
	/// rank. Restart clears it.
	/// </summary>
	bool playerFinishedFirst;

	/// <summary>
	/// Set once the Duel opponent has been recorded, so the player's call does not record it a
	/// second time.
	/// </summary>
	bool oponentFinished;

	/// <summary>
	/// Fills the results overlay for one car, where rank 0 means first. In Duel and Domination the
	/// player's result fixes the opponent's, so the call for car 0 calls itself again for car 1. In
	/// KingOfTheHill the call for car 0 ranks every car at once. Each call, the recursive one
	/// included, adds one to racersFinishedNum. Only a call for car 0 ends the player's race.
	/// </summary>
	public void RaceFinished(int playerID) {

		if (survivalPlayerFinished) {
			return;
		}

		switch (Global.gameMode) {
		case GameModeController.GameMode.Duel:
			int rank = 1;

			if (playerID == 0) {
				// The player wins the duel when firstPassed is above 1, and the opponent is shown
				// 3 minus firstPassed. Example: firstPassed 2 gives the player rank 0 with "2" and
				// the opponent rank 1 with "1".
				if (GameModeController.instance.firstPassed > 1) {
					rank = 0;
					playerFinishedFirst = true;
				}

				ui.raceFinishedOverlay.SetFinished(rank, cars[playerID].playerName, playerID == 0,
				                                   GameModeController.instance.firstPassed.ToString(),
				                                   track.GetBestLapTimeStringForPlayer(playerID));

				// Records the opponent now if it has not finished. The recursive call uses ID 1,
				// so it does not call PlayerFinishedRace.
				if (!oponentFinished) {
					RaceFinished(1);
				}

			}
			else {
				oponentFinished = true;

				// playerID == 0 is already raceFinished
				if (!playerFinishedFirst) {
					rank = 0;
				}

				ui.raceFinishedOverlay.SetFinished(rank, cars[playerID].playerName, playerID == 0,
				                                   (3 - GameModeController.instance.firstPassed).ToString(),
				                                   track.GetBestLapTimeStringForPlayer(playerID));
			}
			break;

		case GameModeController.GameMode.Endurance:
			ui.raceFinishedOverlay.SetFinished(0, cars[playerID].playerName, playerID == 0,
			                                   GameModeController.instance.traveledDistance.ToString() + "m",
			                                   track.GetBestLapTimeStringForPlayer(playerID));
			break;

		case GameModeController.GameMode.Domination:
			int rankDomination = 1;

			if (playerID == 0) {
				// A tie in time as leader goes to the opponent. The opponent car is then hidden
				// and recorded by recursion, with no check on whether it already finished.
				if (GameModeController.instance.timeAsFirst > GameModeController.instance.timeOponentFirst) {
					rankDomination = 0;
					playerFinishedFirst = true;
				}

				ui.raceFinishedOverlay.SetFinished(rankDomination, cars[playerID].playerName, playerID == 0,
					UIControl.instance.playerFirst_Domination.GetComponent<TextMesh>().text,
					track.GetBestLapTimeStringForPlayer(playerID));

				instance.cars[1].gameObject.SetActive(false);
				RaceFinished(1);

			}
			else {
				// playerID == 0 is already raceFinished
				if (!playerFinishedFirst) {
					rankDomination = 0;
				}

				ui.raceFinishedOverlay.SetFinished(rankDomination, cars[playerID].playerName, playerID == 0,
					UIControl.instance.oponentFirst_Domination.GetComponent<TextMesh>().text,
					track.GetBestLapTimeStringForPlayer(playerID));
			}
			break;

		case GameModeController.GameMode.BestSpeed:
			ui.raceFinishedOverlay.SetFinished(0, cars[playerID].playerName, playerID == 0,
				UIControl.instance.passSpeed_BestSpeed.GetComponent<TextMesh>().text,
				track.GetBestLapTimeStringForPlayer(playerID));
			break;

		case GameModeController.GameMode.Survival:
			// finishPlace is used as the rank. 0 is shown as "Winner" and any other place as
			// "Eliminated".
			if (GameModeController.instance.finishPlace != 0) {
				ui.raceFinishedOverlay.SetFinished(GameModeController.instance.finishPlace, cars[playerID].playerName, playerID == 0,
					"Eliminated", track.GetBestLapTimeStringForPlayer(playerID));
			}
			else {
				ui.raceFinishedOverlay.SetFinished(GameModeController.instance.finishPlace, cars[playerID].playerName, playerID == 0,
					"Winner", track.GetBestLapTimeStringForPlayer(playerID));
			}
			break;

		case GameModeController.GameMode.Findings:
			// Tiers: 9 or more is gold, 7 to 8 silver, 2 to 6 bronze, and 0 to 1 no tier. The
			// count is shown out of 10.
			Timer.stop = true;
			string tier = string.Empty;
			if (GameModeController.instance.collectedFindings >= 9) {
				tier = " (GOLD)";
			}
			else if (GameModeController.instance.collectedFindings < 9 && GameModeController.instance.collectedFindings >= 7) {
				tier = " (SILVER)";
			}
			else if (GameModeController.instance.collectedFindings < 7 && GameModeController.instance.collectedFindings >= 2) {
				tier = " (BRONZE)";
			}
			ui.raceFinishedOverlay.SetFinished(0, cars[playerID].playerName, playerID == 0,
				GameModeController.instance.collectedFindings.ToString() + "/10" + tier,
				track.GetBestLapTimeStringForPlayer(playerID));
			break;

		case GameModeController.GameMode.Overtake:
			// Rank is currentPosition minus 1, so position 1 gives rank 0. The player is shown the
			// remaining time, or "0.00" once it has run out, and other cars get an empty score.
			if (playerID == 0) {
				if (Timer.timeLeft <= 0)
					ui.raceFinishedOverlay.SetFinished(TrackController.instance.playerProgresses[playerID].currentPosition - 1, cars[playerID].playerName, playerID == 0,
		                                   "0.00",
		                                   track.GetBestLapTimeStringForPlayer(playerID));
				else
					ui.raceFinishedOverlay.SetFinished(TrackController.instance.playerProgresses[playerID].currentPosition - 1, cars[playerID].playerName, playerID == 0,
						                                   Timer.timeLeft.ToString("#.00"),
															track.GetBestLapTimeStringForPlayer(playerID));
			} else {
				ui.raceFinishedOverlay.SetFinished(TrackController.instance.playerProgresses[playerID].currentPosition - 1, cars[playerID].playerName, playerID == 0,
			                                   string.Empty,
			                                   track.GetBestLapTimeStringForPlayer(playerID));
			}
			break;

		case GameModeController.GameMode.KingOfTheHill:
			if (playerID == 0) {
				// Points not yet won out of 60 are split in whole shares among cars 1 and up.
				// Example: points 20, 10, 5, 5 leave 20, so each share is 6, giving 20, 16, 11, 11
				// for a total of 58.
				int remainingShare = (60 - GameModeController.instance.kothPoints[playerID] - GameModeController.instance.kothPoints[1] - 
						GameModeController.instance.kothPoints[2] - GameModeController.instance.kothPoints[3]) / 3;
				for (int i = 1; i < instance.cars.Length; i++) {
					instance.cars[i].gameObject.SetActive(false);
					GameModeController.instance.kothPoints[i] += remainingShare;
				}

				int totalPoints = 0;
				for (int i = 0; i < instance.cars.Length; i++) {
					totalPoints += GameModeController.instance.kothPoints[i];
				}
				
				// The remainder of the integer division goes to car 2 so the total becomes 60. In
				// the example car 2 rises from 11 to 13.
				GameModeController.instance.kothPoints[2] += 60 - totalPoints;

				for (int i = 0; i < instance.cars.Length; i++) {
					int CurrentCarId = i;
					int rankKoth = 0;
					// A car's rank is the number of cars with more points, with ties going to the
					// lower index. Example: 20, 16, 13, 11 gives ranks 0, 1, 2, 3.
					for (int j = 0; j < GameModeController.instance.kothPoints.Length; j++) {
						if (j != CurrentCarId && (GameModeController.instance.kothPoints[j] > GameModeController.instance.kothPoints[CurrentCarId]
							|| GameModeController.instance.kothPoints[j] == GameModeController.instance.kothPoints[CurrentCarId] && j < CurrentCarId))
							rankKoth++;
					}
					ui.raceFinishedOverlay.SetFinished(rankKoth, cars[CurrentCarId].playerName, i == 0,
		                                   GameModeController.instance.kothPoints[CurrentCarId].ToString(),
		                                   track.GetBestLapTimeStringForPlayer(i));
				}
			}
			break;

		default:
			ui.raceFinishedOverlay.SetFinished(racersFinishedNum, cars[playerID].playerName, playerID == 0,
			                                   track.GetTotalTimeStringForPlayer(playerID),
			                                   track.GetBestLapTimeStringForPlayer(playerID));
			break;
		}

		racersFinishedNum++;

		if(playerID == 0)
			PlayerFinishedRace();
	}

	/// <summary>
	/// For each checkpoint this car has not passed, inactive ones included, adds 4 minus its
	/// current position. A car in first place gains 3 per checkpoint.
	/// </summary>
	void KothCheckpointSimulate(int carID) {
		GameModeCheckpoint[] checkpoints = GameModeController.instance.gameObject.GetComponentsInChildren<GameModeCheckpoint>(true);
		for (int idx = 0; idx < checkpoints.Length; idx++) {
			if (!checkpoints[idx].carPassed[carID]) {
				int addPoints = 4 - TrackController.instance.playerProgresses[carID].currentPosition;
				GameModeController.instance.kothPoints[carID] += addPoints;
			}
		}
	}

	/// <summary>
	/// Ends the race for the player. The car is stopped and stats reported before the training
	/// counter drops and PlayerData is saved.
	/// </summary>
	public void PlayerFinishedRace() {
		// Stop the car.
		cars[0].GetComponent<CarController>().Toggle(false);

		ReportStats();

		// Set the UI for race finished.
		ui.SetForPlayerFinished();
		playerFinished = true;

		// if tutorial, decrease race count
		if (PlayerData.trainingRaces > 0) {
			PlayerData.trainingRaces--;
			Loader.instance.tutorial.SetActive(false);
		}

		PlayerData.Save();
	}

	public void ReportStats() {
		CarInfo car = Global.raceData.carInfos[0];
		PlayerStats.AddCarCompletion(car.model, car.skin);

		TrackInfo track = Global.raceData.trackInfo;
		PlayerStats.AddTrackCompletion(track.track, track.reversed, this.track.GetBestLapTimeForPlayer(0));

		PlayerStats.SetNewMaxSpeed(ui.speedDisplay.achievedMaxSpeed);

		PlayerStats.Save();
	}

	public void PlayerGoesWrongWay() {
		ui.wrongWayDisplay.Play();
	}

	public void ToggleAuxCam() {
		auxCam.SetActive(!auxCam.activeSelf);
	}

	public void ToggleSettings() {
		if (settings) {
			settings.InitWithCar(cars[0].gameObject);
			settings.ToggleAction();
		}
	}

	/// <summary>
	/// Puts the car 1 unit above the nearest buoy with the buoy's rotation, then starts the
	/// post-reset pulse.
	/// </summary>
	public void ResetPlayerCar(int carID) {
		// Reset the player's car to the nearest buoy.
		Transform nearestBuoy = track.GetNearestBuoy(cars[carID].transform.position);
		cars[carID].GetComponent<CarDynamics>().ResetCarPosition(
			new Vector3(nearestBuoy.position.x, nearestBuoy.position.y + 1, nearestBuoy.position.z),
			nearestBuoy.eulerAngles
			);

		MakeTransparent(cars[carID]);
	}

	/// <summary>
	/// The old check is destroyed immediately because a deferred Destroy would leave it attached.
	/// GetComponent right after AddComponent could then return the old component instead of the new
	/// one.
	/// </summary>
	void MakeTransparent(Car car) {
		if (car.gameObject.GetComponent<AfterRestartCheck>() != null) {
			car.gameObject.GetComponent<AfterRestartCheck>().PulseStop();
			DestroyImmediate(car.gameObject.GetComponent<AfterRestartCheck>());
		}
		car.gameObject.AddComponent<AfterRestartCheck>();
		car.gameObject.GetComponent<AfterRestartCheck>().PulseStart();
		car.gameObject.GetComponentInChildren<MeshCollider>().gameObject.layer = 28;
	}

	public void RestartGame() {
		Restart(false);
	}

	/// <summary>
	/// Stops the video's pending CheckVideo call and hides the video before the restart.
	/// </summary>
	public void RestartAfterFinishedRace() {
		AdColonyInstantVideo.instance.CancelInvoke("CheckVideo");
		AdColonyInstantVideo.instance.Hide(true);
		
		Restart(true);
	}

	/// <summary>
	/// Resets speed, opponents, laps, the duel or domination flag and game-mode state. It then
	/// shows the loader and, after half of moveTime, reloads this scene asynchronously through
	/// ShowAdOrContinue.
	/// </summary>
	void Restart(bool instantShowPlanes) {
		Time.timeScale = 1.5f;
		Loader.instance.boxCollider.enabled = false;
		Global.raceData.RandomizeOpponents();
		Global.raceData.trackInfo.lapOverride = -1;
		playerFinishedFirst = false;
		GameModeController.instance.Restart();
		Loader.instance.gameObject.SetActive(true);
		Loader.instance.ShowLoader();
		Loader.instance.RestartFadeIn(instantShowPlanes);
		Invoke("ShowAdOrContinue", SeasonSelectPane.moveTime / 2);
	}

	public void ShowAdOrContinue() {

		ReloadLevel();
	}

	public void ReloadLevel() {
		Application.LoadLevelAsync(Application.loadedLevel);
	}

	/// <summary>
	/// Leaves the race for the Main scene, possibly by way of the rater or an ad. The training
	/// counter drops here as it does in PlayerFinishedRace.
	/// </summary>
	public void QuitToMain() {
		

		if (MenuController.isTrialRace) {
			MenuController.isTrialRace = false;
		}

		if (PlayerData.trainingRaces > 0) {
			PlayerData.trainingRaces--;
			Loader.instance.tutorial.SetActive(false);
		}
		// Awake sets backFromGame true, so this branch runs whenever wasTutorial is false, unless
		// other code has cleared backFromGame. If the rater shows, the scene stays and the exit
		// and result overlays are hidden. If it does not, the ad manager calls LoadMain.
		if (SeasonSelectPane.backFromGame && !SeasonSelectPane.wasTutorial) {
			if (!MIVEFEN.Rater.Standard.StandardRaterBase<StandardRater>.Instance.Show()) {
				MIVEFEN.Ads.AdManagerBase<AdManager>.Instance.EnteredMenu(LoadMain);
			} else {
				if (UIControl.instance.exitOverlay.activeSelf)
					UIControl.instance.exitOverlay.SetActive(false);

				if (UIControl.instance.raceFinishedOverlay.gameObject.activeSelf) {
					UIControl.instance.raceFinishedOverlay.gameObject.SetActive(false);
				}

				if (UIControl.instance.raceFinished.activeSelf) {
					UIControl.instance.raceFinished.SetActive(false);
				}
			}
		}
		else if (Loader.instance == null || Loader.instance.loaderLoaded) {
			MIVEFEN.Ads.AdManagerBase<AdManager>.Instance.EnteredMenu(LoadMain);
		}
		else {
			LoadMain();
		}
	}

	/// <summary>
	/// The loading window is shown first because the level then loads synchronously.
	/// </summary>
	void LoadMain() {
		LoadingWindow.instance.Show();
		Application.LoadLevel("Main");
	}
}
