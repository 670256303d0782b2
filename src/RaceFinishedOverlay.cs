/*
 * Builds the end-of-race results screen and pays out its reward on wake. Awake first scores the
 * race against the selected season and stage thresholds, turning the mode's result into cups and
 * gold, and saves any better cup count. It then hides unused place rows, sets the mode's column
 * heading and starts the animations. The bottom buttons and top bar come first; FillCups,
 * SlideInGold and SlideInPlaces follow through Invoke delays, each scheduled by the step before.
 */
using System.Collections;
using UnityEngine;
public class RaceFinishedOverlay : MonoBehaviour
{
	public TextMesh timeLabel;
	public RaceFinishedPlace[] places;
	/// <summary>
	/// Number of cars in the race, taken from carInfos; rows at or past it are hidden, and
	/// SwapTimesAction only touches rows below it.
	/// </summary>
	private int placeCount;
	public TextMesh raceAgainLabel;
	public GameObject backButton;
	public GameObject backLabel;
	public GameObject raceAgainObj;
	public GameObject continueObj;
	public GameObject continueLabel;
	public GameObject positionLabel;
	public GameObject borderBar;
	public GameObject[] winCups;
	public GameObject[] winCupsFull;
	public GameObject gold;
	/// <summary>
	/// Cups earned this race, 0 to 3, set by ManageScorePrize and read by SetStageCupStatus and
	/// EnableWinFullCup.
	/// </summary>
	private int cupsWon;
	/// <summary>
	/// Starts true, so the first swap switches the rows to best lap times.
	/// </summary>
	private bool showingTotalTimes = true;
	public GameObject[] startCam;
	/// <summary>
	/// The gold label's scene position, captured before SlideInUpBar moves it so that SlideInGold
	/// can return it there.
	/// </summary>
	private Vector3 goldInitPos;
	private void Awake()
	{
		this.goldInitPos = this.gold.transform.localPosition;
		// Gold and cups are credited here on wake, before any animation runs.
		this.ManageScorePrize();
		this.placeCount = Global.raceData.carInfos.Length;
		// Hides rows for slots with no car. The loop runs to index 3, so places needs at least
		// four entries: with two cars, rows 2 and 3 are hidden, and with four or more none are.
		for (int i = this.placeCount; i < 4; i++)
		{
			this.places[i].Hide();
		}
		// Parks every row, hidden ones included, at x = 4 so that SlideInPlaces can slide them in
		// to x = 0.
		this.MovePlacesOutside();
		// Modes not listed here, such as BestTime and LapRace3x, fall through to the plain time
		// heading.
		if (Global.gameMode == GameModeController.GameMode.Duel)
		{
			this.timeLabel.text = "First passed";
		}
		else if (Global.gameMode == GameModeController.GameMode.Endurance)
		{
			this.timeLabel.text = "Traveled distance";
		}
		else if (Global.gameMode == GameModeController.GameMode.Domination)
		{
			this.timeLabel.text = "Domination time";
		}
		else if (Global.gameMode == GameModeController.GameMode.BestSpeed)
		{
			this.timeLabel.text = "Pass speed";
		}
		else if (Global.gameMode == GameModeController.GameMode.Survival)
		{
			this.timeLabel.text = "Status";
		}
		else if (Global.gameMode == GameModeController.GameMode.Findings)
		{
			this.timeLabel.text = "Collected findings";
		}
		else if (Global.gameMode == GameModeController.GameMode.Overtake)
		{
			this.timeLabel.text = "Time left";
		}
		else if (Global.gameMode == GameModeController.GameMode.KingOfTheHill)
		{
			this.timeLabel.text = "Collected points";
		}
		else
		{
			this.timeLabel.text = "time";
		}
		this.SlideInBottomBar();
		this.SlideInUpBar();
		for (int j = 0; j < this.startCam.Length; j++)
		{
			this.startCam[j].SetActive(false);
		}
		AdColonyInstantVideo.instance.SetCanShow(true);
	}
	/// <summary>
	/// The key uses the season number as is and the track index plus one, so season 2 with track
	/// index 0 gives Season2Stage1Cup. Only a better result changes anything: the old cups are
	/// taken off the global count and the new ones added. Saved 1 and won 3 moves the total by +2
	/// and stores 3; winning 2 after a saved 3 changes nothing.
	/// </summary>
	private void SetStageCupStatus()
	{
		int savedCups = PlayerPrefs.GetInt("Season" + SeasonSelectPane.instance.selectedSeasonNum + "Stage" + (StageSelectPane.instance.selectedTrackNum + 1) + "Cup", 0);
		if (savedCups < this.cupsWon)
		{
			Global.ChangeCupCount(-savedCups);
			Global.ChangeCupCount(this.cupsWon);
			PlayerPrefs.SetInt("Season" + SeasonSelectPane.instance.selectedSeasonNum + "Stage" + (StageSelectPane.instance.selectedTrackNum + 1) + "Cup", this.cupsWon);
		}
	}
	/// <summary>
	/// Each mode compares one value against stageConditions[season - 1, track, k], where k = 0 is
	/// the three-cup bar, 1 the two-cup bar and 2 the one-cup bar, and the first bar met wins. Tier
	/// 0 goes with three cups, 1 with two, and 2 with one or none. So a race with no cups, or one
	/// in a mode with no branch here, still pays the tier 2 gold.
	/// </summary>
	private void ManageScorePrize()
	{
		// Trial races pay a flat 100 gold and add no cups, returning before the stage record is
		// touched.
		if (MenuController.isTrialRace)
		{
			int trialRaceGold = 100;
			this.gold.GetComponentInChildren<TextMesh>().text = "+" + trialRaceGold.ToString();
			this.cupsWon = 0;
			Global.ChangeCupCount(this.cupsWon);
			Global.ChangeGoldCount(trialRaceGold);
			return;
		}
		int prizeIndex = 2;
		// Duel has no final else, so when no bar is met cupsWon keeps its current value, 0 on a
		// fresh overlay, and the tier stays 2.
		if (Global.gameMode == GameModeController.GameMode.Duel)
		{
			int firstPassed = GameModeController.instance.firstPassed;
			if (firstPassed >= LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 0])
			{
				this.cupsWon = 3;
				prizeIndex = 0;
			}
			else if (firstPassed >= LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 1])
			{
				this.cupsWon = 2;
				prizeIndex = 1;
			}
			else if (firstPassed >= LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 2])
			{
				this.cupsWon = 1;
				prizeIndex = 2;
			}
		}
		else if (Global.gameMode == GameModeController.GameMode.Endurance)
		{
			int traveledDistance = GameModeController.instance.traveledDistance;
			if (traveledDistance >= LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 0])
			{
				this.cupsWon = 3;
				prizeIndex = 0;
			}
			else if (traveledDistance >= LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 1])
			{
				this.cupsWon = 2;
				prizeIndex = 1;
			}
			else if (traveledDistance >= LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 2])
			{
				this.cupsWon = 1;
				prizeIndex = 2;
			}
			else
			{
				this.cupsWon = 0;
				prizeIndex = 2;
			}
		}
		else if (Global.gameMode == GameModeController.GameMode.Domination)
		{
			// Time led minus time the opponent led, truncated toward zero and floored at 0: 12.7 −
			// 20.0 gives −7, which scores as 0.
			int dominationTime = (int)(GameModeController.instance.timeAsFirst - GameModeController.instance.timeOponentFirst);
			if (dominationTime < 0)
			{
				dominationTime = 0;
			}
			if (dominationTime >= LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 0])
			{
				this.cupsWon = 3;
				prizeIndex = 0;
			}
			else if (dominationTime >= LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 1])
			{
				this.cupsWon = 2;
				prizeIndex = 1;
			}
			else if (dominationTime >= LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 2])
			{
				this.cupsWon = 1;
				prizeIndex = 2;
			}
			else
			{
				this.cupsWon = 0;
				prizeIndex = 2;
			}
		}
		else if (Global.gameMode == GameModeController.GameMode.BestSpeed)
		{
			int bestSpeedPassVal = GameModeController.instance.bestSpeedPassVal;
			if (bestSpeedPassVal >= LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 0])
			{
				this.cupsWon = 3;
				prizeIndex = 0;
			}
			else if (bestSpeedPassVal >= LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 1])
			{
				this.cupsWon = 2;
				prizeIndex = 1;
			}
			else if (bestSpeedPassVal >= LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 2])
			{
				this.cupsWon = 1;
				prizeIndex = 2;
			}
			else
			{
				this.cupsWon = 0;
				prizeIndex = 2;
			}
		}
		else if (Global.gameMode == GameModeController.GameMode.Survival)
		{
			int eliminatedPlayers = GameModeController.instance.eliminatedPlayers;
			// One fewer elimination counts when the player is not in position 1, so three
			// eliminations while second score as two.
			if (TrackController.instance.playerProgresses[0].currentPosition != 1)
			{
				eliminatedPlayers--;
			}
			if (eliminatedPlayers >= LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 0])
			{
				this.cupsWon = 3;
				prizeIndex = 0;
			}
			else if (eliminatedPlayers >= LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 1])
			{
				this.cupsWon = 2;
				prizeIndex = 1;
			}
			else if (eliminatedPlayers >= LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 2])
			{
				this.cupsWon = 1;
				prizeIndex = 2;
			}
			else
			{
				this.cupsWon = 0;
				prizeIndex = 2;
			}
		}
		else if (Global.gameMode == GameModeController.GameMode.Findings)
		{
			int collectedFindings = GameModeController.instance.collectedFindings;
			if (collectedFindings >= LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 0])
			{
				this.cupsWon = 3;
				prizeIndex = 0;
			}
			else if (collectedFindings >= LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 1])
			{
				this.cupsWon = 2;
				prizeIndex = 1;
			}
			else if (collectedFindings >= LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 2])
			{
				this.cupsWon = 1;
				prizeIndex = 2;
			}
			else
			{
				this.cupsWon = 0;
				prizeIndex = 2;
			}
		}
		else if (Global.gameMode == GameModeController.GameMode.BestTime)
		{
			// BestTime and Overtake reward lower values, so these bars use <=. With bars 60, 75
			// and 90, a time of 70.9 s truncates to 70, misses 60, meets 75 and earns two cups at
			// tier 1.
			int raceTime = (int)Timer.time;
			if (raceTime <= LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 0])
			{
				this.cupsWon = 3;
				prizeIndex = 0;
			}
			else if (raceTime <= LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 1])
			{
				this.cupsWon = 2;
				prizeIndex = 1;
			}
			else if (raceTime <= LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 2])
			{
				this.cupsWon = 1;
				prizeIndex = 2;
			}
			else
			{
				this.cupsWon = 0;
				prizeIndex = 2;
			}
		}
		else if (Global.gameMode == GameModeController.GameMode.Overtake)
		{
			// Both timer values are truncated before subtracting, so a limit of 90 with 30.6 left
			// gives 90 − 30 = 60 seconds used.
			int usedTime = (int)Timer.timeLimit - (int)Timer.timeLeft;
			if (usedTime <= LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 0])
			{
				this.cupsWon = 3;
				prizeIndex = 0;
			}
			else if (usedTime <= LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 1])
			{
				this.cupsWon = 2;
				prizeIndex = 1;
			}
			else if (usedTime <= LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 2])
			{
				this.cupsWon = 1;
				prizeIndex = 2;
			}
			else
			{
				this.cupsWon = 0;
				prizeIndex = 2;
			}
		}
		else if (Global.gameMode == GameModeController.GameMode.KingOfTheHill)
		{
			int kothPoints = GameModeController.instance.kothPoints[0];
			if (kothPoints >= LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 0])
			{
				this.cupsWon = 3;
				prizeIndex = 0;
			}
			else if (kothPoints >= LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 1])
			{
				this.cupsWon = 2;
				prizeIndex = 1;
			}
			else if (kothPoints >= LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 2])
			{
				this.cupsWon = 1;
				prizeIndex = 2;
			}
			else
			{
				this.cupsWon = 0;
				prizeIndex = 2;
			}
		}
		else if (Global.gameMode == GameModeController.GameMode.LapRace3x)
		{
			// The position must equal a bar exactly rather than reach it: with bars 1, 2 and 3,
			// finishing second earns two cups and finishing fourth earns none.
			int currentPosition = TrackController.instance.playerProgresses[0].currentPosition;
			if (currentPosition == LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 0])
			{
				this.cupsWon = 3;
				prizeIndex = 0;
			}
			else if (currentPosition == LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 1])
			{
				this.cupsWon = 2;
				prizeIndex = 1;
			}
			else if (currentPosition == LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 2])
			{
				this.cupsWon = 1;
				prizeIndex = 2;
			}
			else
			{
				this.cupsWon = 0;
				prizeIndex = 2;
			}
		}
		if (prizeIndex == 3)
		{
			prizeIndex--;
		}
		// Gold is looked up with the same season and track indices as the bars, at the chosen
		// tier, and is added before the cup record is updated.
		int goldWon = LocksPriceConfig.goldPrize[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, prizeIndex];
		this.gold.GetComponentInChildren<TextMesh>().text = "+" + goldWon.ToString();
		Global.ChangeGoldCount(goldWon);
		this.SetStageCupStatus();
	}
	private void MovePlacesOutside()
	{
		for (int i = 0; i < this.places.Length; i++)
		{
			this.places[i].transform.localPosition = new Vector3(4f, this.places[i].transform.localPosition.y, this.places[i].transform.localPosition.z);
		}
	}
	/// <summary>
	/// Each row starts 0.1 s after the one above and moves for 0.5 s, so row 3 starts at 0.3 s and
	/// lands at 0.8 s.
	/// </summary>
	private void SlideInPlaces()
	{
		for (int i = 0; i < this.places.Length; i++)
		{
			iTween.MoveTo(this.places[i].gameObject, iTween.Hash(new object[]
			{
				"position",
				new Vector3(0f, this.places[i].transform.localPosition.y, this.places[i].transform.localPosition.z),
				"time",
				0.5f,
				"isLocal",
				true,
				"easetype",
				iTween.EaseType.easeOutCubic,
				"delay",
				0.1f * i
			}));
		}
	}
	/// <summary>
	/// Returns the gold label to its scene position over 0.5 s, then starts the rows once that move
	/// has had time to finish.
	/// </summary>
	private void SlideInGold()
	{
		iTween.MoveTo(this.gold, iTween.Hash(new object[]
		{
			"position",
			this.goldInitPos,
			"time",
			0.5f,
			"isLocal",
			true,
			"easetype",
			iTween.EaseType.easeOutCubic
		}));
		base.Invoke("SlideInPlaces", 0.5f);
	}
	/// <summary>
	/// The gold follows 1.5 s later, by which time three earned cups, lit 0.5 s apart, are all
	/// showing, the last one at 1.0 s.
	/// </summary>
	private void FillCups()
	{
		base.StartCoroutine(this.EnableWinFullCup(this.winCupsFull));
		base.Invoke("SlideInGold", 1.5f);
	}
	/// <summary>
	/// Turns on the first cupsWon entries one every 0.5 s; with zero cups nothing lights, and the
	/// array must hold at least cupsWon entries.
	/// </summary>
	private IEnumerator EnableWinFullCup(GameObject[] cups)
	{
		int i = 0;
		while (i < this.cupsWon)
		{
			cups[i].SetActive(true);
			yield return new WaitForSeconds(0.5f);
			i++;
		}
		yield return null;
		yield break;
	}
	/// <summary>
	/// The position label slides in from x = 1, the gold label is set to a fixed height, the border
	/// fades in from alpha 0, and the empty cups rise from y = −0.33 to 0.
	/// </summary>
	private void SlideInUpBar()
	{
		this.positionLabel.transform.localPosition = new Vector3(1f, 0f, 0f);
		iTween.MoveTo(this.positionLabel, iTween.Hash(new object[]
		{
			"position",
			Vector3.zero,
			"time",
			0.5f,
			"isLocal",
			true,
			"easetype",
			iTween.EaseType.easeOutCubic
		}));
		// SlideInGold later brings the label back from this height to goldInitPos.
		this.gold.transform.localPosition = new Vector3(this.gold.transform.localPosition.x, 0.6982489f, this.gold.transform.localPosition.z);
		this.borderBar.renderer.material.color = new Color(1f, 1f, 1f, 0f);
		iTween.FadeTo(this.borderBar, iTween.Hash(new object[]
		{
			"alpha",
			1f,
			"time",
			0.5,
			"delay",
			0f
		}));
		// Full cups are hidden here so that FillCups can light them; winCupsFull needs at least as
		// many entries as winCups.
		for (int i = 0; i < this.winCups.Length; i++)
		{
			this.winCups[i].transform.localPosition = new Vector3(this.winCups[i].transform.localPosition.x, -0.33f, this.winCups[i].transform.localPosition.z);
			this.winCupsFull[i].SetActive(false);
		}
		for (int j = 0; j < this.winCups.Length; j++)
		{
			iTween.MoveTo(this.winCups[j], iTween.Hash(new object[]
			{
				"position",
				new Vector3(this.winCups[j].transform.localPosition.x, 0f, this.winCups[j].transform.localPosition.z),
				"time",
				0.5f,
				"isLocal",
				true,
				"easetype",
				iTween.EaseType.easeOutCubic,
				"delay",
				0.1f * j
			}));
		}
		// With three cups, the last rise starts at 0.2 s and ends at 0.7 s, so filling begins once
		// all the cups have landed.
		base.Invoke("FillCups", 0.7f);
	}
	/// <summary>
	/// Every renderer whose material has _Color is set to alpha 0 in the first two loops, then
	/// fades to 1 over 0.5 s.
	/// </summary>
	private void SlideInBottomBar()
	{
		this.continueObj.SetActive(true);
		this.raceAgainObj.SetActive(true);
		if (MenuController.isTrialRace)
		{
			this.raceAgainObj.SetActive(false);
		}
		this.continueLabel.SetActive(true);
		// In a trial race raceAgainObj is already inactive, and the default
		// GetComponentsInChildren leaves out inactive objects, so its loops have nothing to fade.
		Renderer[] raceAgainRenderers = this.raceAgainObj.GetComponentsInChildren<Renderer>();
		Renderer[] continueRenderers = this.continueObj.GetComponentsInChildren<Renderer>();
		for (int i = 0; i < raceAgainRenderers.Length; i++)
		{
			// Testing sharedMaterial avoids creating a material instance just for the check, while
			// writing through material gives each renderer its own copy to fade.
			if (raceAgainRenderers[i].sharedMaterial.HasProperty("_Color"))
			{
				raceAgainRenderers[i].material.color = new Color(raceAgainRenderers[i].material.color.r, raceAgainRenderers[i].material.color.g, raceAgainRenderers[i].material.color.b, 0f);
			}
		}
		for (int j = 0; j < continueRenderers.Length; j++)
		{
			if (continueRenderers[j].sharedMaterial.HasProperty("_Color"))
			{
				continueRenderers[j].material.color = new Color(continueRenderers[j].material.color.r, continueRenderers[j].material.color.g, continueRenderers[j].material.color.b, 0f);
			}
		}
		for (int k = 0; k < raceAgainRenderers.Length; k++)
		{
			if (raceAgainRenderers[k].sharedMaterial.HasProperty("_Color"))
			{
				iTween.FadeTo(raceAgainRenderers[k].gameObject, iTween.Hash(new object[]
				{
					"alpha",
					1f,
					"time",
					0.5,
					"delay",
					0f
				}));
			}
		}
		for (int l = 0; l < continueRenderers.Length; l++)
		{
			if (continueRenderers[l].sharedMaterial.HasProperty("_Color"))
			{
				iTween.FadeTo(continueRenderers[l].gameObject, iTween.Hash(new object[]
				{
					"alpha",
					1f,
					"time",
					0.5,
					"delay",
					0f
				}));
			}
		}
	}
	/// <summary>
	/// Writes 0 straight into each row's text without changing the stored times, so a later Set, or
	/// SwapDisplays on a row already set, overwrites it.
	/// </summary>
	public void ResetForDuel()
	{
		for (int i = 0; i < this.places.Length; i++)
		{
			this.places[i].timeDisplay.text = "0";
		}
	}
	public void SetForTutorial()
	{
		this.raceAgainLabel.text = "continue";
		this.backButton.SetActive(false);
		this.backLabel.SetActive(false);
	}
	/// <summary>
	/// Marks every row as set with a blank name and blank times; a row already tinted for the
	/// player keeps its tint, because Set recolours only for the player.
	/// </summary>
	public void ResetForSurvival()
	{
		for (int i = 0; i < this.places.Length; i++)
		{
			this.places[i].Set(string.Empty, false, string.Empty, string.Empty);
		}
	}
	/// <summary>
	/// place is the 0-based row index, and the name passes through StringExtensions.ShortenTo with
	/// a limit of 16.
	/// </summary>
	public void SetFinished(int place, string name, bool isPlayer, string totalTime, string bestLapTime)
	{
		this.places[place].Set(StringExtensions.ShortenTo(name, 16), isPlayer, totalTime, bestLapTime);
	}
	/// <summary>
	/// Each row keeps its own flag, and all flags start on total time, so flipping every shown row
	/// together keeps them in step with the heading.
	/// </summary>
	private void SwapTimesAction()
	{
		this.showingTotalTimes = !this.showingTotalTimes;
		this.timeLabel.text = ((!this.showingTotalTimes) ? "best lap time" : "total time");
		for (int i = 0; i < this.placeCount; i++)
		{
			this.places[i].SwapDisplays();
		}
	}
	public void Toggle(bool enable)
	{
		base.gameObject.SetActive(enable);
	}
}
