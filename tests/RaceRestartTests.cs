/*
 * Tests the race level's pause menu. Restart keeps the player's car info, draws new opponents and
 * reloads the track. Quit goes to Main, or on a later game shows the rater window first. Each test
 * enters through RaceTest's EnterRace and StartRace.
 */
using UnityEngine;
using Xunit;

public class RaceRestartTests : RaceTest {
	[Fact]
	public void RestartRedrawsOpponentsAndReloadsTheLevel() {
		EnterRace(CarModel.Porsche911GT3, 3);
		StartRace();
		// The array is cloned so that the old CarInfo references survive the restart; Same and
		// NotSame then show that slot 0 (the player) is kept and slots 1 to 3 are replaced.
		CarInfo[] before = (CarInfo[])Global.raceData.carInfos.Clone();
		Tap("Pause");
		Tap("Restart");
		Assert.Equal(1.5f, Time.timeScale);
		Assert.True(Loader.instance.gameObject.activeSelf);
		Assert.False(Loader.instance.boxCollider.enabled);
		Assert.Same(before[0], Global.raceData.carInfos[0]);
		for (int i = 1; i < 4; i++) {
			Assert.NotSame(before[i], Global.raceData.carInfos[i]);
		}
		GameController first = control;
		// The old GameController stays in control until the reloaded level sets a new instance, so
		// the test waits for that change.
		Host.RunUntil(() => GameController.instance != first, 60);
		Host.Frame();
		// control is refreshed so that the checks below read the reloaded level rather than the
		// discarded one.
		control = GameController.instance;
		Assert.Equal("Monza Track", Application.loadedLevelName);
		Assert.False(control.raceStarted);
		for (int i = 1; i < 4; i++) {
			Assert.Equal(Global.raceData.carInfos[i].name, control.cars[i].playerName);
		}
		StartRace();
		Assert.True(control.raceStarted);
		Assert.Equal("1/1", control.ui.lapDisplay.text);
	}

	[Fact]
	public void QuitGoesToMainOrAsksForARatingAfterTwoGames() {
		Host.LoadScene("Loader");
		EnterRace(CarModel.Porsche911GT3, 1);
		StartRace();
		// Car 0 passes checkpoints 0, 1, 2, 3 and then 0 again, which is one full lap of the
		// one-lap race, so the race finishes.
		Pass(0, 0, 1, 2, 3, 0);
		Host.RunSeconds(2);
		Assert.True(control.ui.raceFinishedOverlay.gameObject.activeSelf);
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.True(LoadingWindow.instance.loader.activeSelf);
		Host.Frame();
		Assert.Equal("Main", Application.loadedLevelName);

		// the second game of the second session: the rater window shows instead, and its answer goes to Main
		LoadTrack(CarModel.Porsche911GT3, 1);
		StartRace();
		Tap("Pause");
		Tap("Quit");
		Assert.True(control.ui.raterWindow.activeSelf);
		Assert.False(control.ui.exitOverlay.activeSelf);
		Assert.Equal("Monza Track", Application.loadedLevelName);
		// RateLater answers the rater and loads Main without a further tap.
		Tap("RateLater");
		Assert.Equal("Main", Application.loadedLevelName);
	}
}
