using UnityEngine;
using Xunit;

/// <summary> The rater, asked when the player quits a race to the menu (from the second launch, the second race on). </summary>
public class ShopRaterTests : RaceTest {
	// from the stage screen: the first stage with the first car, the race started, then quit through the pause
	// menu; true if the rater window came up instead of the menu
	bool RaceAndQuit() {
		Tap(Stage(1));
		Tap(Car(1));
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Country Track" && Loader.instance.tapToContinue.activeInHierarchy, 600));
		Host.Click(Loader.instance.tapToContinue);
		Assert.True(Host.RunUntil(() => GameController.instance.raceStarted, 600));
		control = GameController.instance;
		Tap("Pause");
		Tap("Quit");
		if (control.ui.raterWindow.activeSelf) {
			Assert.False(control.ui.raceFinishedOverlay.gameObject.activeSelf);
			Assert.Equal("Country Track", Application.loadedLevelName);
			return true;
		}
		Assert.Equal("Main", Application.loadedLevelName);
		Settle();
		return false;
	}

	// a launch after earlier ones (sessionsBefore of them), on the stage screen of season 1
	void Launch(int sessionsBefore) {
		PlayerPrefs.SetInt("SessionCount", sessionsBefore);
		LaterLaunch();
		Tap(Season(1));
	}

	[Fact]
	public void RaterAsksAfterTheSecondRaceAndNoMoreOnceRatedHigh() {
		Launch(1);
		Assert.False(RaceAndQuit());
		Assert.True(RaceAndQuit());
		Tap("Rate45");
		Assert.Equal("Main", Application.loadedLevelName);
		Settle();
		Assert.False(RaceAndQuit());
	}

	[Fact]
	public void LaterAsksAgainTwoLaunchesOnAndALowRatingThanksAndAsksNoMore() {
		// the first launch asks nothing
		Launch(0);
		Assert.False(RaceAndQuit());
		Assert.False(RaceAndQuit());
		Launch(1);
		Assert.False(RaceAndQuit());
		Assert.True(RaceAndQuit());
		Tap("RateLater");
		Assert.Equal("Main", Application.loadedLevelName);
		Settle();
		Assert.False(RaceAndQuit());

		// the next launch is too soon; the one after asks again
		Launch(2);
		RaceAndQuit();
		Assert.False(RaceAndQuit());
		Launch(3);
		RaceAndQuit();
		Assert.True(RaceAndQuit());
		Tap("Rate13");
		Assert.Equal("Thanks for your feedback", control.ui.raterText.text);
		Assert.False(control.ui.raterButtons.activeSelf);
		Assert.Equal("Country Track", Application.loadedLevelName);
		Tap("RaterThanks");
		Assert.Equal("Main", Application.loadedLevelName);
		Settle();
		Assert.False(RaceAndQuit());
	}
}
