/*
 * Tests the menu on later launches. MenuTest seeds saved data, relaunches over the same prefs
 * file, gets past the Loader and the privacy policy, and taps with a settle before and after each
 * click. The cases read the saved data back, unlock seasons and cars with gold or cups, check
 * stage prizes and the mode each track row picks, walk Escape back through the panes to the quit
 * overlay, and check the weekly reminders. The season, stage and car helpers take one-based
 * numbers.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary> Starts the game as a player does (the loader scene, the privacy policy closed) and taps where a player taps. </summary>
public abstract class MenuTest : GameTest {
	// saved data from earlier launches: the tutorial done, the gold and cups won
	protected void SaveEarlierPlay(int gold, int cups) {
		// The player record is loaded, edited and saved before the relaunch, so the next Loader
		// run reads it as earlier play.
		PlayerData.Load();
		PlayerData.name = "Ace";
		PlayerData.trainingRaces = 0;
		PlayerData.Save();
		// Gold and cups go straight into the prefs keys that the later asserts read as the totals.
		PlayerPrefs.SetInt("GoldCount", gold);
		PlayerPrefs.SetInt("CupCount", cups);
	}

	// a later launch: the loader, the privacy policy closed, the season screen slid in
	protected void LaterLaunch(int gold = 0, int cups = 0) {
		SaveEarlierPlay(gold, cups);
		// The relaunch comes after the saves, so the fresh start reads them from the same prefs
		// file.
		Relaunch();
		Host.LoadScene("Loader");
		// The policy popup must be showing before its button can be clicked.
		Assert.True(Host.RunUntil(() => Loader.instance.privacyPolicy.gameObject.activeSelf, 600));
		Host.Click(Loader.instance.privacyPolicy.GetComponentInChildren<ButtonNew>().gameObject);
		Settle();
	}

	// frames until the screen stops moving and the touch lock is off
	protected static void Settle() {
		// A fixed second first, then frames until TouchLock's object is inactive, with the wait
		// capped at 600.
		Host.RunSeconds(1f);
		Assert.True(Host.RunUntil(() => !TouchLock.instance.gameObject.activeSelf, 600));
	}

	protected static void Tap(GameObject target) {
		// Settling on both sides makes the click land on a still screen and lets the asserts that
		// follow see the finished transition.
		Settle();
		Host.Click(target);
		Settle();
	}

	// an object of the menu scene by its path under the MenuController
	protected static GameObject Find(string path) {
		// Transform.Find takes a slash-separated path under the controller and gives null on no
		// match, so a wrong path throws at .gameObject.
		return MenuController.instance.transform.Find(path).gameObject;
	}

	protected static GameObject Season(int seasonNum) {
		// Season(1) is seasonBoxes[0]; Stage and Car shift by one in the same way.
		return SeasonSelectPane.instance.seasonBoxes[seasonNum - 1];
	}

	protected static GameObject Stage(int stageNum) {
		return StageSelectPane.instance.tracks[stageNum - 1].gameObject;
	}

	protected static GameObject Car(int carNum) {
		// The car's lock object is what the tests click to pick or buy a car.
		return CarSelectPaneNew.instance.carLocks[carNum - 1].gameObject;
	}
}

public class MenuTests : MenuTest {
	[Fact]
	public void LaterLaunchReadsSavedDataAndSlidesInTheSeasons() {
		LaterLaunch();
		Assert.Equal("Ace", PlayerData.name);
		Assert.Equal(0, PlayerData.trainingRaces);
		Assert.True(Loader.loaderDone);
		Assert.True(Loader.instance.loaderLoaded);
		Assert.False(Loader.instance.gameObject.activeSelf);
		// The menu controller is the last entry on the back stack, so it is the one that handles
		// Escape first.
		Assert.Same(MenuController.instance, EscapeButtonHandler.backStack[EscapeButtonHandler.backStack.Count - 1]);
		// Season 1's box resting at the local origin marks the end of the slide-in.
		Assert.Equal(Vector3.zero, Season(1).transform.localPosition);
		// A later launch stays in the menu and never asks for the tutorial track that a first
		// launch loads.
		Assert.DoesNotContain("Monza Track", Host.LevelsRequested);
	}

	[Fact]
	public void ValueWithBrokenSignatureReadsAsNewData() {
		SaveEarlierPlay(0, 0);
		PlayerStats.Load();
		PlayerStats.SetNewMaxSpeed(180);
		PlayerStats.Save();
		// The stored player string changes while its signature does not, and the stats hash is
		// overwritten, so both records must read back as new: the default name, one training race
		// and a max speed of zero.
		PlayerPrefs.SetString("Player", PlayerPrefs.GetString("Player").Replace("Ace", "Cheat"));
		PlayerPrefs.SetString("PlayerStatsHash", "0");
		Relaunch();
		Host.LoadScene("Loader");
		Assert.Equal("You", PlayerData.name);
		Assert.Equal(1, PlayerData.trainingRaces);
		Assert.Equal(0, PlayerStats.maxSpeed);
	}

	[Fact]
	public void SeasonTapOpensItsStages() {
		LaterLaunch();
		Tap(Season(1));
		Assert.Equal(1, SeasonSelectPane.instance.selectedSeasonNum);
		Assert.False(SeasonSelectPane.instance.gameObject.activeSelf);
		Assert.True(StageSelectPane.instance.gameObject.activeSelf);
		Assert.Equal("Casual Fast", StageSelectPane.instance.carClassLabel.text);
	}

	[Fact]
	public void LockedSeasonOpensWithCupsOrGoldOnly() {
		LaterLaunch(gold: 5000);
		SeasonLock second = Season(2).GetComponent<SeasonLock>(), third = Season(3).GetComponent<SeasonLock>();
		// Season 1's new sign is up with no cups saved; with 24 cups it is off at the end.
		Assert.True(Season(1).GetComponent<SeasonLock>().upBarNewSign.activeSelf);
		// With 5000 gold, season 3 stays locked and charges nothing, while season 2 opens for 4550
		// and leaves 450 in both the prefs and the top bar.
		Tap(Season(3));
		Assert.True(third.isLocked);
		Assert.Equal(5000, Global.goldCount);
		Tap(Season(2));
		Assert.False(second.isLocked);
		Assert.Equal(450, PlayerPrefs.GetInt("GoldCount"));
		Assert.Equal("450", BarUpController.instance.goldCountLabel.text);
		Assert.True(SeasonSelectPane.instance.gameObject.activeSelf);

		// This second LaterLaunch reuses the same prefs file and resets gold to 0: 24 cups alone
		// unlock seasons 2 and 3, but not season 4.
		LaterLaunch(cups: 24);
		Assert.False(Season(2).GetComponent<SeasonLock>().isLocked);
		Assert.False(Season(3).GetComponent<SeasonLock>().isLocked);
		Assert.True(Season(4).GetComponent<SeasonLock>().isLocked);
		Assert.False(Season(1).GetComponent<SeasonLock>().upBarNewSign.activeSelf);
	}

	[Fact]
	public void TierOpensWithCupsAndStageSetsPrizes() {
		// Three cups saved on stage 2 show all of its cups and its up bar, and a total of 3 cups
		// opens tierLocks[1] while tierLocks[2] stays locked.
		PlayerPrefs.SetInt("Season1Stage2Cup", 3);
		LaterLaunch(cups: 3);
		Tap(Season(1));
		StageCup[] cups = StageSelectPane.instance.stageCups;
		Assert.True(Array.TrueForAll(cups[1].stageCups, cup => cup.activeSelf) && cups[1].upBar.activeSelf);
		Assert.False(Array.Exists(cups[0].stageCups, cup => cup.activeSelf) || cups[0].upBar.activeSelf);
		Assert.False(StageSelectPane.instance.tierLocks[1].isLocked);
		Assert.True(StageSelectPane.instance.tierLocks[2].isLocked);
		// Stage 7 lies in the locked tier, so tapping it leaves the stage pane up and no car pane
		// is created.
		Tap(Stage(7));
		Assert.True(StageSelectPane.instance.gameObject.activeSelf);
		Assert.Null(CarSelectPaneNew.instance);
		Tap(Stage(2));
		// Stage(2) gives selectedTrackNum 1, so the track number is zero-based.
		Assert.Equal(1, StageSelectPane.instance.selectedTrackNum);
		Assert.Equal(new[] { "Drive 1500 meters.", "Drive 1000 meters.", "Drive 500 meters.", "Drive less than 500 meters." },
			Array.ConvertAll(PrizeCondition.instance.prizeConditionLabels, label => label.text));
		// Endurance pays 120, 80 and 40 for 1500, 1000 and 500 meters, and the same 40 for less.
		Assert.Equal(new[] { "+120", "+80", "+40", "+40" }, Array.ConvertAll(PrizeCondition.instance.prizeConditionValuesLabels, label => label.text));
		Assert.Equal("Endurance", Loader.instance.gameLoadingLabels[0].GetComponent<TextMesh>().text);
		Assert.True(CarSelectPaneNew.instance.gameObject.activeSelf);

		// each row of stages: the track and its parameter decide the mode and the number of cars
		var rows = new[] {
			Tuple.Create(TrackInfo.Track.Country, 3, GameModeController.GameMode.Survival, 4),
			Tuple.Create(TrackInfo.Track.City, 2, GameModeController.GameMode.BestSpeed, 1),
			Tuple.Create(TrackInfo.Track.Canyon, 1, GameModeController.GameMode.BestTime, 1) };
		foreach (var row in rows) {
			// Each row starts from a new RaceData, so the car count comes from
			// CheckAdditionalParams alone; for example, Country with 3 gives Survival with four
			// cars.
			Global.raceData = new RaceData(new CarInfo(CarModel.FordFiesta, 0), 3);
			Global.raceData.trackInfo = new TrackInfo(row.Item1);
			StageSelectPane.instance.CheckAdditionalParams(row.Item2);
			Assert.Equal(row.Item3, Global.gameMode);
			Assert.Equal(row.Item4, Global.raceData.carInfos.Length);
		}
	}

	[Fact]
	public void FreeCarStartsTheRace() {
		LaterLaunch();
		Tap(Season(1));
		Tap(Stage(1));
		Host.Click(Car(1));
		Assert.True(Host.RunUntil(() => Host.LevelsRequested.Contains("Country Track"), 600));
		// The race data carries the saved name Ace for the player and exactly one named opponent.
		Assert.Equal(CarModel.BMW328iE36, Global.raceData.carInfos[0].model);
		Assert.Equal("Ace", Global.raceData.carInfos[0].name);
		Assert.Equal(2, Global.raceData.carInfos.Length);
		Assert.False(string.IsNullOrEmpty(Global.raceData.carInfos[1].name));
		Assert.Equal(TrackInfo.Track.Country, Global.raceData.trackInfo.track);
		Assert.Equal(GameModeController.GameMode.Duel, Global.gameMode);
		// The saved player string begins with the name and the training count of 0, separated by
		// semicolons.
		Assert.StartsWith("Ace;0;", PlayerPrefs.GetString("Player"));
	}

	[Fact]
	public void LockedCarIsBoughtWithGoldOrShowsNoCash() {
		LaterLaunch(gold: 300);
		Tap(Season(1));
		Tap(Stage(1));
		// 300 gold cannot buy car 3, which brings up the no-cash popup; car 2 costs 280 and leaves
		// 20, and its unlock is saved as 1 under its lock key.
		Tap(Car(3));
		Assert.True(CarSelectPaneNew.instance.carLocks[2].isLocked);
		Assert.True(CarSelectPaneNew.instance.popupNoCash.activeSelf);
		Host.Click(CarSelectPaneNew.instance.popupNoCash.GetComponentInChildren<ButtonNew>().gameObject);
		Tap(Car(2));
		Assert.False(CarSelectPaneNew.instance.popupNoCash.activeSelf);
		Assert.False(CarSelectPaneNew.instance.carLocks[1].isLocked);
		Assert.Equal(20, PlayerPrefs.GetInt("GoldCount"));
		Assert.Equal(1, PlayerPrefs.GetInt("S01CAR_2_Lock"));
		// Buying a car does not start the race.
		Assert.DoesNotContain("Country Track", Host.LevelsRequested);
	}

	[Fact]
	public void EscapeGoesBackThroughTheScreens() {
		LaterLaunch();
		// Escape on the season screen opens the exit overlay, and a second Escape closes it again.
		Host.PressKey(KeyCode.Escape);
		Host.Run(2);
		Assert.True(MenuController.instance.exitOverlayNew.activeSelf);
		Host.PressKey(KeyCode.Escape);
		Host.Run(2);
		Assert.False(MenuController.instance.exitOverlayNew.activeSelf);
		Tap(Season(1));
		Host.PressKey(KeyCode.Escape);
		Settle();
		Assert.True(SeasonSelectPane.instance.gameObject.activeSelf);
		Assert.False(StageSelectPane.instance.gameObject.activeSelf);
		// Back on the seasons, Escape brings the overlay up without quitting; only the exit button
		// requests the quit.
		Host.PressKey(KeyCode.Escape);
		Host.Run(2);
		Assert.False(Host.QuitRequested);
		Host.Click(MenuController.instance.exitOverlayNew.transform.Find("ExitGameButton").gameObject);
		Host.Run(2);
		Assert.True(Host.QuitRequested);

		Host.QuitRequested = false;
		// With the back stack cleared, Escape has no screen to return to and quits at once.
		EscapeButtonHandler.Reset();
		Host.PressKey(KeyCode.Escape);
		Host.Run(2);
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void EscapeOnTheCarsClosesThePopupFirstThenGoesBackToTheStages() {
		LaterLaunch();
		Tap(Season(1));
		Tap(Stage(1));
		// Car 2 costs more gold than the empty save holds, so the no-cash popup opens; Escape
		// closes that popup before it leaves the car pane.
		Tap(Car(2));
		Assert.True(CarSelectPaneNew.instance.popupNoCash.activeSelf);
		Host.PressKey(KeyCode.Escape);
		Settle();
		Assert.False(CarSelectPaneNew.instance.popupNoCash.activeSelf);
		Assert.True(CarSelectPaneNew.instance.gameObject.activeSelf);
		Host.PressKey(KeyCode.Escape);
		Settle();
		Assert.False(CarSelectPaneNew.instance.gameObject.activeSelf);
		Assert.True(StageSelectPane.instance.gameObject.activeSelf);
		Host.PressKey(KeyCode.Escape);
		Settle();
		Assert.True(SeasonSelectPane.instance.gameObject.activeSelf);
	}

	[Fact]
	public void MenuSchedulesFourWeeklyReminders() {
		LaterLaunch();
		// Four reminders with ids 0 to 3 index the days Friday, Saturday, Sunday and Wednesday,
		// each at 17:00 and repeating every 604800000 ms, which is one week.
		Assert.Equal(4, NotificationsAndroid.scheduled.Count);
		DayOfWeek[] days = { DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday, DayOfWeek.Wednesday };
		foreach (NotificationsAndroid.Notification reminder in NotificationsAndroid.scheduled) {
			Assert.Equal(days[reminder.id], reminder.date.DayOfWeek);
			Assert.Equal(new TimeSpan(17, 0, 0), reminder.date.TimeOfDay);
			Assert.Equal(7L * 24 * 3600 * 1000, reminder.repeatMs);
			// the nearest such day at least four hours away: the week before is too near or past
			Assert.True((reminder.date - DateTime.Now).TotalHours >= 4);
			// The two bounds pin each date to a single week: at 14:00 on a Friday, today's 17:00
			// is only three hours away, so the Friday reminder falls a week later.
			Assert.True((reminder.date.AddDays(-7) - DateTime.Now).TotalHours < 4);
		}
	}
}
