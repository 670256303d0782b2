using UnityEngine;

//Collection of track controlling functions and properties
public class TrackController : MonoBehaviour
{
	
	//static accessor
	public static TrackController instance;
	
	GameController control; //game mode controller
	
	//track configuration:
	//^^^^^
	
	//run in opposite direction not normal
	public bool isReverse;
	
	//lap count overrides GameController.raceLaps (if greater than -1)
	public int lapCount;

	//checkpoint count overrides checkpoints.Length
	public int checkpointCount;
	
	//checkpoint objects
	public TrackCheckpoint[] checkpoints;
	
	//starting positions
	public Transform[] startLocations;
	
	public Transform recorderStartLocation;

	//player progress objects
	public PlayerProgress[] playerProgresses;

	//lap tracking:
	//^^^^

	//on-screen display of current lap
	protected TextMesh lapDisplay;
	
	//on-screen display of best lap time
	TextMesh bestLapTimeDisplay;
	
	//on-screen display of player's position
	protected TextMesh positionDisplay;
	
	//buoys sit at various checkpoints in the track and are used to determine relative positions
	public Transform[] buoys;

	//car listing
	public Transform[] carsPositions;
	public int[] carsBuoys;
	public int prevCarBuoy;
	public bool[] passedStart;
	public int startBuoy;
	bool buoyZeroReached;

	//for assigning position
	protected bool positionUpdateEnabled;
	
	//for updating position display
	int lastDisplayedPlayerPosition = -1;
	
	//checkpoint-passing-state vars
	bool isGoingCorrectWayGlobal = true;
	
	// to check if player overtaken opponent
	bool overtakePlayerPass;
	
	void Awake()
	{
		//we can't use the rigidbodies scattered on the prefab so we'll sleep them
		Rigidbody[] bodies = GetComponentsInChildren<Rigidbody>();

		foreach(Rigidbody body in bodies)
		{
			body.Sleep();
		}

		//we have some custom starting position overrides for better system integration
		if (Global.gameMode == GameModeController.GameMode.Domination){
			SetupTrackForDomination();		
		}
		else if(Global.gameMode == GameModeController.GameMode.Overtake){
			SetupTrackForOvertake();
		}
		
		TrackInfo info = Global.raceData.trackInfo;
				
		if(info.track == TrackInfo.Track.City && Global.gameMode != GameModeController.GameMode.KingOfTheHill && !isReverse && !MenuController.isTrialRace)
		{
			startLocations[0].transform.localPosition = new Vector3(0, 1, 15.98174f);
		}

		if(info.track == TrackInfo.Track.City && Global.gameMode != GameModeController.GameMode.KingOfTheHill && isReverse)
		{
			startLocations[0].transform.localPosition = new Vector3(33.4931f, 1, 16.10084f);
		}

		if(info.track == TrackInfo.Track.Canyon)
		{
			startLocations[0].transform.localPosition = new Vector3(39.32205f, 93.59132f, 129.0846f);
		}

	}
	
	void SetupTrackForDomination(){}
	void SetupTrackForOvertake(){
		startLocations[0].transform.localPosition = new Vector3(-98.07306f,  0.7916461f,  -115.2094f);
		startLocations[1].transform.localPosition = new Vector3(-90.16655f,  0.6985639f, -111.447f);
		startLocations[2].transform.localPosition = new Vector3(-89.25921f,  0.7541189f, -113.2719f);
		startLocations[3].transform.localPosition = new Vector3(-91.18973f,  0.7109491f, -109.4223f);
	}
	
	public virtual void Init(GameController control, int lapOverride = -1)
	{
		instance = this;
		this.control = control;
		
		if(lapOverride != -1)
		{
			lapCount = lapOverride;
		}		
		
		lapDisplay = UIControl.instance.lapDisplay;
		bestLapTimeDisplay = UIControl.instance.bestLapDisplay;
		bestLapTimeDisplay.gameObject.SetActive(false);
		positionDisplay = UIControl.instance.placeDisplay;		
		
		SetupCheckpoints();

		//subscribe to track events
		TrackCheckpoint.PassedEvent += CheckpointPassed;
		
		TrackInfo info = Global.raceData.trackInfo;
		
		if(startBuoy == 0)
		{
			if(info.track == TrackInfo.Track.City)
			{ startBuoy = 342; isReverse = info.reversed; }
			else if(info.track == TrackInfo.Track.Canyon)
			{ startBuoy = 243; isReverse = !info.reversed; }
			else if(info.track == TrackInfo.Track.Country)
			{ if(info.reversed) startBuoy = 355; else startBuoy = 427; }
		}
		

		//only update positions if we have 16+ buoys
		positionUpdateEnabled = buoys.Length > 15;

		//update lap display to 1
		UpdateLapDisplayForPlayer(0);
	}
	
	void Update()
	{
		UpdatePositions();
		if (Global.gameMode != GameModeController.GameMode.Domination)
			UpdatePositionDisplayForPlayer(playerProgresses[0].currentPosition);
	}
	
	public void ManualPlayerPosUpdate(int position)
	{
		 UpdatePositionDisplayForPlayer(position);
	}
	
	public void UpdatePosForSurvival(){
		UpdatePositions();
		UpdatePositionDisplayForPlayer(playerProgresses[0].currentPosition);
	}
	
	void OnDestroy()
	{
		//unsubscribe from track events
		TrackCheckpoint.PassedEvent -= CheckpointPassed;
	}
	
	///positions and progression monitoring
	//^^^^^^^^
	
	protected virtual void SetupCheckpoints()
	{
		for(int i = 0; i < checkpoints.Length; i++)
		{ checkpoints[i].num = i; }
		
		if (checkpointCount == -1)
		{ checkpointCount = checkpoints.Length; }
		
		checkpoints[0].ToggleActive(true);
	}

	public virtual void SetupCars(Car[] cars)
	{
		//allocate one progress variable for each player
		playerProgresses = new PlayerProgress[ cars.Length ];
		
		//lists for cars lists
		carsPositions = new Transform[ cars.Length ];
		carsBuoys = new int[ cars.Length ];
		passedStart = new bool[ cars.Length ];

		//set up the initial positions
		for(int i = 0; i < cars.Length; i++)
		{
			playerProgresses[i] = new PlayerProgress(lapCount);
			cars[i].transform.CopyPosRotFrom( (i == 0) ? startLocations[0] : startLocations[i] );
			
			carsPositions[i] = cars[i].transform;
			carsBuoys[i] = startBuoy;
			
			passedStart[i] = false;
		}

	}
	
	void UpdatePositions()
	{
		if(!positionUpdateEnabled)
			return;

		float myDistanceToPrevBuoy, myDistanceToCurrentBuoy, myDistanceToNextBuoy;
		Vector3 myPosition;
		
		for(int i = 0; i < carsPositions.Length; i++)
		{
			myPosition = carsPositions[i].position;
			
			//calculate player distance to current buoy, previous buoy, next buoy
			if(carsBuoys[i] > 0)
				myDistanceToPrevBuoy = (buoys[carsBuoys[i] - 1].position - myPosition).sqrMagnitude;
			else
				myDistanceToPrevBuoy = (buoys[buoys.Length - 1].position - myPosition).sqrMagnitude;

			myDistanceToCurrentBuoy = (buoys[carsBuoys[i]].position - myPosition).sqrMagnitude;

			if(carsBuoys[i] < buoys.Length - 1)
				myDistanceToNextBuoy = (buoys[carsBuoys[i] + 1].position - myPosition).sqrMagnitude;
			else
				myDistanceToNextBuoy = (buoys[0].position - myPosition).sqrMagnitude;
			
			//if the distance to next buoy is smaller than the distance to current buoy, increase buoy by 1
			if(myDistanceToNextBuoy < myDistanceToCurrentBuoy)
			{
				if(carsBuoys[i] < buoys.Length - 1)
				{
					if(i==0) prevCarBuoy = carsBuoys[i];
					
					carsBuoys[i]++;
				}
				else
				{
					carsBuoys[i] = 0;
				}
			}

			if(myDistanceToPrevBuoy < myDistanceToCurrentBuoy)
			{
				if(carsBuoys[i] > 0)
				{
					if(i==0) prevCarBuoy = carsBuoys[i];
										
					carsBuoys[i]--;
				}
				else
				{
					carsBuoys[i] = buoys.Length - 1;
				}
			}

			playerProgresses[i].currentPosition = CalcPosition(i);	
			
			/* little patch for start */
			if(!passedStart[i] && carsBuoys[i] == startBuoy){
					passedStart[i] = true;
			}
			
			if(!isGoingCorrectWayGlobal && carsBuoys[i] == startBuoy){
				passedStart[i] = false;				
			}


		}
		
	}
	
	int CalcPosition (int carID)
	{
		float myPrevBuoyDist, op1PrevBuoyDist;
		float myNextBuoyDist, op1NextBuoyDist;

		//start from 1
		int pos = 1;
		
		// set var for overtake
		if(carID==0){
			overtakePlayerPass = false;
		}
		
		// Duel
		if(Global.gameMode == GameModeController.GameMode.Duel){
			pos = CalcPosDuel(carID);
			return pos;
		}
		
		// Domination
		if(Global.gameMode == GameModeController.GameMode.Domination){
			CalcPosDomination(carID);
		}
		
		// just for score, for all modes
		if(carsBuoys[carID] == 0 && !buoyZeroReached && Global.gameMode != GameModeController.GameMode.LapRace3x)
		 	buoyZeroReached = true;
		if(carsBuoys[carID] == 0 && !buoyZeroReached && Global.gameMode == GameModeController.GameMode.LapRace3x && carID == 0)
		 	buoyZeroReached = true;
		if(carsBuoys[carID] == 0 &&  !buoyZeroReached && Global.gameMode == GameModeController.GameMode.Overtake && carID == 0)
		 	buoyZeroReached = true;
		if(carsBuoys[carID] == 0 &&  !buoyZeroReached && Global.gameMode == GameModeController.GameMode.Survival && carID == 0)
		 	buoyZeroReached = true;
		
		// Setting last position in Domination or Overtake
		if((Global.gameMode == GameModeController.GameMode.Domination || Global.gameMode == GameModeController.GameMode.Overtake) && carID == 0 && carsBuoys[carID] >= startBuoy && !buoyZeroReached){
			if(prevCarBuoy < carsBuoys[carID]){
				overtakePlayerPass = true;
				pos = carsPositions.Length;
				return pos;
			}
			if(carsBuoys[carID] >= startBuoy && !buoyZeroReached){
				overtakePlayerPass = true;
				pos = carsPositions.Length;
				return pos;
			}
		}
		
		// Setting last position in Survival
		if(Global.gameMode == GameModeController.GameMode.Survival && carID == 0 && carsBuoys[carID] <= startBuoy){
			if(prevCarBuoy > carsBuoys[carID]){
				pos = carsPositions.Length;
				return pos;
			}
			if(carsBuoys[carID] <= startBuoy && !buoyZeroReached){
				pos = carsPositions.Length;
				return pos;
			}
		}
		
		// Setting last position LapRace3x
		if(Global.gameMode == GameModeController.GameMode.LapRace3x && carID == 0 && carsBuoys[carID] <= startBuoy && !buoyZeroReached){
			if(prevCarBuoy > carsBuoys[carID]){
				pos = carsPositions.Length;
				return pos;
			}
			if(carsBuoys[carID] <= startBuoy && !buoyZeroReached){
				pos = carsPositions.Length;
				return pos;
			}
		}
		

		if (Global.gameMode == GameModeController.GameMode.LapRace3x)
		{
			if (playerProgresses[carID].currentLap != playerProgresses[1].currentLap 
				|| playerProgresses[carID].currentLap != playerProgresses[2].currentLap
				|| playerProgresses[carID].currentLap != playerProgresses[3].currentLap
				|| (carsBuoys[0] > 352 && carsBuoys[0] < 431
					|| carsBuoys[1] > 352 && carsBuoys[1] < 431
					|| carsBuoys[2] > 352 && carsBuoys[2] < 431
					|| carsBuoys[3] > 352 && carsBuoys[3] < 431))
			{
				if(passedStart[0] && passedStart[1] && passedStart[2] && passedStart[3])
					return CalcPosLap3xRace(carID);
			}
		}

		
		//for each other car
		for(int i = 0; i < carsPositions.Length; i++)
		{
			//if the other car seems farther ahead (lap-wise) than this one
			if(i != carID && (playerProgresses[i].currentLap > playerProgresses[carID].currentLap || playerProgresses[i].finished || (playerProgresses[i].currentLap == playerProgresses[carID].currentLap
				//and if one of these checks out:
				&& ( (isReverse && carsBuoys[carID] < startBuoy && (carsBuoys[i] < carsBuoys[carID] || carsBuoys[i] > startBuoy))
				||(isReverse && carsBuoys[carID] > startBuoy && carsBuoys[i] < carsBuoys[carID] && carsBuoys[i] > startBuoy)
				||(!isReverse && carsBuoys[carID] < startBuoy && carsBuoys[i] > carsBuoys[carID] && carsBuoys[i] < startBuoy)
				||(!isReverse && carsBuoys[carID] > startBuoy && (carsBuoys[i] > carsBuoys[carID] || carsBuoys[i] < startBuoy)))))
				//and if the other car is passed start
				&& passedStart[i])
			{
				//add one position to us
				pos ++;
			}
			else if(carsBuoys[i] == carsBuoys[carID] && i != carID && passedStart[i])
			{
				//store positions
				Vector3 myPos =  carsPositions[carID].position;
				Vector3 opPos =  carsPositions[i].position;
				
				//broken down x||next buoy||prev buoy
				if(carsBuoys[carID] < buoys.Length - 1)
					myNextBuoyDist = (buoys[carsBuoys[carID] + 1].position - myPos).sqrMagnitude;
				else
					myNextBuoyDist = (buoys[0].position - myPos).sqrMagnitude;

				if(carsBuoys[i] < buoys.Length - 1)
					op1NextBuoyDist = (buoys[carsBuoys[i] + 1].position - opPos).sqrMagnitude;
				else
					op1NextBuoyDist = (buoys[0].position - opPos).sqrMagnitude;

				if(carsBuoys[carID] > 0)
					myPrevBuoyDist = (buoys[carsBuoys[carID] - 1].position - myPos).sqrMagnitude;
				else
					myPrevBuoyDist = (buoys[buoys.Length - 1].position - myPos).sqrMagnitude;

				if(carsBuoys[i] > 0)
					op1PrevBuoyDist = (buoys[carsBuoys[i] - 1].position - opPos).sqrMagnitude;
				else
					op1PrevBuoyDist = (buoys[buoys.Length - 1].position - opPos).sqrMagnitude;
				////
				
				if((isReverse && (myPrevBuoyDist / myNextBuoyDist > op1PrevBuoyDist / op1NextBuoyDist))
					|| (!isReverse && (myNextBuoyDist / myPrevBuoyDist > op1NextBuoyDist / op1PrevBuoyDist)))
					pos ++;
			}
		}

		// just to fix bug with extra position in overtake if you pass a oponent near the finish line
		if(GameModeController.instance.playerPassedStart && overtakePlayerPass && carsBuoys[0] > 355){
			pos -= 1;
		}
		
		return pos;	
	}



	int CalcPosLap3xRace (int carID)
	{
		int thisPos = 4;
		
		for(int i = 0; i < GameController.instance.cars.Length; i++){
			if(playerProgresses[carID ].currentLap > playerProgresses[i].currentLap || (carsBuoys[carID ] > carsBuoys[i] && playerProgresses[carID ].currentLap == playerProgresses[i].currentLap) ){
				thisPos--;
			}
		}
		
		return thisPos;
	}

	int CalcPosDuel(int carID)
	{
		int thisPos = 2;
		
		if(carID==0){
			if(GameModeController.instance.firstPassed >= GameModeController.instance.opFirstPassed)
				thisPos = 1;
		}
		else{
			if(GameModeController.instance.opFirstPassed >= GameModeController.instance.firstPassed)
				thisPos = 1;
		}
		
		return thisPos;
	}

	int CalcPosDomination(int carID)
	{
		int thisPos = 2;
		
		if(carID==0){
			if(GameModeController.instance.timeAsFirst <= GameModeController.instance.timeOponentFirst)
				thisPos = 1;
		}
		else{
			if(GameModeController.instance.timeOponentFirst <= GameModeController.instance.timeAsFirst)
				thisPos = 1;
		}
		
		ManualPlayerPosUpdate(thisPos);		
		
		return thisPos;
	}	
	
	public void CheckpointPassed(int carID, int checkpointNum)
	{
		PlayerProgress progress = playerProgresses[carID];
		
		if(Global.gameMode == GameModeController.GameMode.Domination)
			checkpointNum--;
		
		if(Global.gameMode == GameModeController.GameMode.Domination && checkpointNum == checkpointCount-1)
		{
			Timer.stop = true;
			GameModeController.instance.playerFinished = true;
		}

		
		if(checkpointNum == progress.currentCheckpointNum + 1 || ((progress.currentCheckpointNum == checkpointCount - 1)&&(checkpointNum == 0) || GameModeController.instance.playerFinished))			
		{
			//trigger last checkpoint
			ToggleCheckpoint(carID, checkpointNum, false);
			progress.lastPassedCheckpointNum = checkpointCount;
			
			progress.currentCheckpointNum ++;

			if (progress.currentCheckpointNum >= checkpointCount || GameModeController.instance.playerFinished)
			{
				
				if(Global.gameMode != GameModeController.GameMode.Survival)
					LapFinished(carID, progress);
			}

			//trigger checkpoint
			ToggleCheckpoint(carID, progress.currentCheckpointNum + 1, true);
		}
		else //wrong way
		{
			if(progress.lastPassedCheckpointNum == -1)
				progress.lastPassedCheckpointNum = checkpointCount;

			//Going right way, or continuing to go wrong way
			bool isGoingCorrectWay = (progress.lastPassedCheckpointNum != 0 || checkpointNum != checkpointCount - 1)
						&& !(progress.lastPassedCheckpointNum -1 == checkpointNum);
					
			
			isGoingCorrectWayGlobal = isGoingCorrectWay;
			
			progress.lastPassedCheckpointNum = checkpointNum;
			
			//wrong way, brah
			if(carID == 0 && !isGoingCorrectWay) ShowWrongWay();
		}	
		
	}
	
	protected virtual void ShowWrongWay()
	{
		control.PlayerGoesWrongWay();
	}
		
	protected virtual void ToggleCheckpoint(int player, int num, bool enable)
	{
		if(player == 0 && num < checkpoints.Length)
			checkpoints[num].ToggleActive(enable);
	}
	
	void LapFinished(int carID, PlayerProgress progress)
	{
		CalcLapTime(progress, carID == 0);
		progress.currentLap ++;
		progress.currentCheckpointNum = 0;
		
		if(GameModeController.instance.playerFinished)
		{
			GameController.instance.RaceFinished(0);		
		}
		
		//it off to the end
		if(progress.currentLap >= lapCount)
		{
			if(!progress.finished)
			{
				progress.finished = true;
				GameModeController.instance.StopGameModeEvents();
				control.RaceFinished(carID);
			}
		}
		//or continue
		else if(carID == 0)
		{
			UpdateLapDisplayForPlayer(progress.currentLap);
		}
	}
	#region Score/statistics commands
	/// Score/statistics commands
	//^^^^^^^^
	
	public float GetBestLapTimeForPlayer(int playerID = 0)
	{
		//this can fail
		return playerProgresses[playerID].bestLapTime;
	}
	
	public string GetBestLapTimeStringForPlayer(int playerID = 0)
	{
		float time = GetBestLapTimeForPlayer(playerID);
		
		return Timer.FormatTime(time);
	}
	
	public float GetTotalTimeForPlayer(int playerID = 0)
	{
		return playerProgresses[playerID].GetTotalTime();
	}
	
	public string GetTotalTimeStringForPlayer(int playerID = 0)
	{
		float time = GetTotalTimeForPlayer(playerID);
		
		return Timer.FormatTime(time);
	}
	

	//keep track of current lap time and best lap time of a given car
	void CalcLapTime(PlayerProgress progress, bool isPlayer)
	{
		if(Global.gameMode == GameModeController.GameMode.Duel 
		   || Global.gameMode == GameModeController.GameMode.Domination)
			return;
				
		//calculate how long it took to get to this lap
		float time = Timer.time - progress.lastLapTime;
		progress.lapTimes[progress.currentLap] = time;
		
		progress.lastLapTime = Timer.time;
		
		//is it the best time?
		bool isBestTime = true;
		
		for(int i = 0; i < progress.currentLap && isBestTime; i++)
		{
			if(progress.lapTimes[i] < time)
				isBestTime = false;
		}

		//record and update display if player
		if(isBestTime)
		{
			progress.bestLapTime = time;
			if(isPlayer)
				UpdateBestLapTimeDisplayForPlayer(time);
		}
	}
	
	public virtual void UpdateLapDisplayForPlayer(int currentLap)
	{
		lapDisplay.text = string.Format("{0}/{1}", currentLap + 1, lapCount);

		iTween.ScaleFrom(lapDisplay.gameObject, lapDisplay.transform.localScale * 2, 0.5f);
	}
	
	public void UpdateLapsOnInit()
	{
		lapDisplay.text = string.Format("{0}/{1}", 1, lapCount);
	}
	
	
	public void UpdatePositionDisplayForPlayer(int currentPosition)
	{
		if(lastDisplayedPlayerPosition != currentPosition)
		{
			positionDisplay.text = string.Format("{0}/{1}", currentPosition, carsPositions.Length);
			lastDisplayedPlayerPosition = currentPosition;
		}
		
		if (Global.gameMode == GameModeController.GameMode.Survival)
			positionDisplay.text = string.Format("{0}/{1}", currentPosition, GameModeController.instance.last);
	}
	
	public void UpdateBestLapTimeDisplayForPlayer(float time)
	{
		bestLapTimeDisplay.gameObject.SetActive(true);
		bestLapTimeDisplay.text = "best " + Timer.FormatTime(time);
		
		iTween.ScaleFrom(bestLapTimeDisplay.gameObject, bestLapTimeDisplay.transform.localScale * 2, 0.5f);
	}
	
	public bool HasPlayerDoneEqualLaps()
	{
		float max = Mathf.Max(playerProgresses[0].lapTimes);
		float min = Mathf.Min(playerProgresses[0].lapTimes);
		
		return max - min < 3f;
	}

	public bool HasPlayerBarelyWon()
	{
		return playerProgresses[1].GetTotalTime() - playerProgresses[0].GetTotalTime() < 1f;
	}
	#endregion

	public float GetTrackAngleForPlayer()
	{
		return buoys[ carsBuoys[0] ].eulerAngles.y;
	}
	
	public virtual Transform GetNearestBuoy(Vector3 position)
	{
		Transform nearestBuoy = buoys[0];
		float nearestDistance = float.MaxValue;
		
		foreach(Transform buoy in buoys)
		{
			float distance = Vector3.SqrMagnitude(position - buoy.position);
			
			if(distance < nearestDistance)
			{
				nearestDistance = distance;
				nearestBuoy = buoy;
			}
		}
		
		return nearestBuoy;
	}
	
	////data structures:
	//^^^^^^

	//containes race progression information
	[System.Serializable]
	public class PlayerProgress
	{
		//Race info
		////

		//which lap the player is on (starting at0)
		public int currentLap;
		
		//keep track of the current lap
		public float[] lapTimes;
		public float lastLapTime;
		
		//race finished?
		public bool finished;

		//current car position in race
		public int currentPosition = 1;
		
		//int representing the index of the checkpoint the player is heading towards.
		public int currentCheckpointNum = -1;
		
		//store last passed checkpoint num to determine when a player goes wrong way
		public int lastPassedCheckpointNum = -1;

		//share best race time
		public float bestLapTime = -1;
		
		public PlayerProgress()
		{
			lapTimes = new float[3];
		}
		
		public PlayerProgress(int lapCount)
		{
			lapTimes = new float[lapCount];
		}
		
		public float GetTotalTime()
		{
			float time = 0;
			
			for(int i = 0; i < lapTimes.Length; i++)
			{
				time += lapTimes[i];
			}

			return time;
		}
	}
}
