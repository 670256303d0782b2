/*
 * Track selection screen for the older menu flow. Left, right and per-track buttons choose an
 * index into tracks, which highlights that button, shows the track's name and overview and swaps
 * the race button for an unlock button if the track is locked. RaceAction builds
 * Global.raceData.trackInfo from the chosen entry, sets the car count and Global.gameMode from
 * track and additionalParam, then asks MenuController to load the race. Escape returns to car
 * select unless loading has begun.
 */
using System;
using UnityEngine;

public class TrackSelectPane : Pane, IEscapeBackable
{
	public TextMesh trackNameDisplay;
	
	public Renderer[] buttonRenderers;
	public Renderer currentButtonRenderer;
	public Material buttonSelectedMat, buttonUnselectedMat;
	
	/// <summary>
	/// Index into both tracks and buttonRenderers, so the two arrays must line up.
	/// </summary>
	private int selectedTrackNum;
	private int trackCount;
	private bool isReverse = false;
	
	public TrackSelectInfo[] tracks;
	
	public Renderer trackOverview;
	public Material[] trackOverviewMats;

	public GameObject raceButton;
	public GameObject unlockButton;
	/// <summary>
	/// Set when racing starts, so escape can't leave the pane while the level loads.
	/// </summary>
	private bool isLoading = false;

	void Awake ()
	{
		// trackCount is read once here, so tracks must be filled before Awake. Track 0 is selected
		// first.
		trackCount = tracks.Length;
		SelectTrack(0);
		// The subscription lasts until OnDestroy rather than only while enabled, so an unlock made
		// while the pane is hidden still updates its buttons.
		PlayerData.PremiumUnlockedEvent += RefreshLockStatus;
	}

	void OnDestroy ()
	{
		PlayerData.PremiumUnlockedEvent -= RefreshLockStatus;
	}

	void OnEnable()
	{
		EscapeButtonHandler.Register(this);
	}
	
	void OnDisable()
	{
		EscapeButtonHandler.Deregister(this);
	}

	void SelectTrack(int trackNum)
	{
		// Null on the first call unless set in the inspector. Otherwise the previous button goes
		// back to the unselected material.
		if (currentButtonRenderer != null) {
			currentButtonRenderer.material = buttonUnselectedMat;
		}
		
		currentButtonRenderer = buttonRenderers[trackNum];
		currentButtonRenderer.material = buttonSelectedMat;
		
		// Derived from the index alone: tracks 0 and 1 are forward, 2 and up reverse.
		isReverse = trackNum >= 2;
		
		selectedTrackNum = trackNum;
		trackNameDisplay.text = tracks[selectedTrackNum].displayName;
		trackOverview.material = tracks[selectedTrackNum].overviewMat;
		
		// Runs on every selection, so the race or unlock button matches the new track.
		RefreshLockStatus();
	}
	
	public void TrackSelectAction(int trackNum)
	{
		SelectTrack(trackNum);
	}
	
	void RaceAction()
	{
		TrackSelectInfo ti = tracks[selectedTrackNum];
		Global.raceData.trackInfo = new TrackInfo(ti.track, ti.isReverse, true);
		Global.raceData.trackInfo.additionalParam = ti.additionalParam;

		// The game mode and car count depend on the track and additionalParam, as mapped in
		// CheckAdditionalParams.
		CheckAdditionalParams(Global.raceData.trackInfo.additionalParam);

		// While training races remain, the race is one lap and the opponents are equalised.
		if (PlayerData.trainingRaces > 0) {
			Global.raceData.trackInfo.lapOverride = 1;
			Global.raceData.EqualizeOpponents();
		}

		// Desert isn't in the mode table, so its car count is set here: 4 cars, or 1 when
		// additionalParam is 4.
		if (ti.track == TrackInfo.Track.Desert) {
			if (ti.additionalParam != 4) {
			Array.Resize<CarInfo>(ref Global.raceData.carInfos, 4);
			} else {
				Array.Resize<CarInfo>(ref Global.raceData.carInfos, 1);
			}
		}
	
			// Set before the load starts, so later escape presses are ignored.
			isLoading = true;
			MenuController.instance.ContinueFromTrackSelect();
		
	}

	/// <summary>
	/// Maps additionalParam and track to a car count and Global.gameMode. For param 1: Country gets
	/// 2 cars and Duel, Monza 1 car and Endurance, Canyon 1 car and BestTime. Combinations not
	/// listed, param 0 among them, leave both unchanged.
	/// </summary>
	public void CheckAdditionalParams (int param)
	{
				switch (param) {
				case 1:
						// duel
						if (Global.raceData.trackInfo.track == TrackInfo.Track.Country) {
								// Array.Resize keeps the entries from index 0 up when shrinking
								// and pads with default values when growing.
								Array.Resize<CarInfo> (ref Global.raceData.carInfos, 2);
								Global.gameMode = GameModeController.GameMode.Duel;
								return;
						} else if (Global.raceData.trackInfo.track == TrackInfo.Track.Monza) {
								Array.Resize<CarInfo> (ref Global.raceData.carInfos, 1);
								Global.gameMode = GameModeController.GameMode.Endurance;
								return;
						} else if (Global.raceData.trackInfo.track == TrackInfo.Track.Canyon) {
								Array.Resize<CarInfo> (ref Global.raceData.carInfos, 1);
								Global.gameMode = GameModeController.GameMode.BestTime;
								return;
						}

						break;
				case 2:
						// domination
						if (Global.raceData.trackInfo.track == TrackInfo.Track.Country) {
								Array.Resize<CarInfo> (ref Global.raceData.carInfos, 2);
								Global.gameMode = GameModeController.GameMode.Domination;
								return;
						} else if (Global.raceData.trackInfo.track == TrackInfo.Track.Monza) {
								Array.Resize<CarInfo> (ref Global.raceData.carInfos, 1);
								Global.gameMode = GameModeController.GameMode.BestSpeed;
								return;
						}

						break;
				case 3:
						if (Global.raceData.trackInfo.track == TrackInfo.Track.Country) {
								Array.Resize<CarInfo> (ref Global.raceData.carInfos, 4);
								Global.gameMode = GameModeController.GameMode.Survival;
								return;
						} else if (Global.raceData.trackInfo.track == TrackInfo.Track.Monza) {
								Array.Resize<CarInfo> (ref Global.raceData.carInfos, 1);
								Global.gameMode = GameModeController.GameMode.Findings;
								return;
						}

				break;
				case 4:
				
						if (Global.raceData.trackInfo.track == TrackInfo.Track.Country) {
								Array.Resize<CarInfo> (ref Global.raceData.carInfos, 4);
								Global.gameMode = GameModeController.GameMode.Overtake;
						} else if (Global.raceData.trackInfo.track == TrackInfo.Track.Monza) {
								Array.Resize<CarInfo> (ref Global.raceData.carInfos, 4);
								Global.gameMode = GameModeController.GameMode.KingOfTheHill;
				break;
						}
					break;
		case 5:
			
						if (Global.raceData.trackInfo.track == TrackInfo.Track.Country) {
								Array.Resize<CarInfo> (ref Global.raceData.carInfos, 4);
								Global.gameMode = GameModeController.GameMode.LapRace3x;
				break;
						}
					break;

		}

		} 

	void BackAction()
	{
		MenuController.instance.BackFromTrackSelect();
	}

	void RefreshLockStatus()
	{
		// Exactly one of the two buttons is active after this, chosen by IsTrackUnlocked.
		if (PlayerData.IsTrackUnlocked(selectedTrackNum)) {
			raceButton.SetActive(true);
			unlockButton.SetActive(false);
		} else {
			unlockButton.SetActive(true);
			raceButton.SetActive(false);
		}
	}
	
	void TrackLeftAction()
	{
		int newTrackNum = selectedTrackNum - 1;
		// Left from track 0 wraps to the last track, for example to 4 when there are 5 tracks.
		if (newTrackNum < 0) {
			newTrackNum = trackCount - 1;
		}

		SelectTrack(newTrackNum);
	}
	
	void TrackRightAction()
	{
		int newTrackNum = selectedTrackNum + 1;
		// Right from the last track wraps back to 0.
		if (newTrackNum > trackCount - 1) {
			newTrackNum = 0;
		}
		
		SelectTrack(newTrackNum);
	}

	public void EscapeButtonAction()
	{
		if (!isLoading) {
			BackAction();	
		}
	}
}
