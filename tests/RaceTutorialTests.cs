/*
 * Tests the first launch, where closing the privacy policy hands the loader over to a one-car
 * tutorial race. One test waits through the first-time help, then through three help steps, each
 * of which pauses the game and mutes sound and music until its underlay is clicked. It then
 * finishes a lap and checks that the 100 gold reward is still there after a relaunch. The other
 * test checks that Escape does not pause while help shows.
 */
using UnityEngine;
using Xunit;

public class RaceTutorialTests : RaceTest {
	// the first launch: the loader hands over to the tutorial race once the privacy policy is closed
	void FirstLaunchToTutorial() {
		Host.LoadScene("Loader");
		Host.RunUntil(() => Loader.instance.privacyPolicy.gameObject.activeSelf, 600);
		Host.Click(Loader.instance.privacyPolicy.GetComponentInChildren<ButtonNew>().gameObject);
		// control is read right after the click, before the race starts; the tests then poll its
		// fields with RunUntil.
		control = GameController.instance;
	}

	[Fact]
	public void TutorialRaceHelpsStepByStepAndPaysItsGold() {
		FirstLaunchToTutorial();
		Assert.Equal("1 training\nrace left!", control.ui.GetComponentInChildren<TrainingRaceCountDisplay>().GetComponent<TextMesh>().text);
		Assert.True(control.ui.isTutorial);
		Assert.False(control.ui.lapDisplay.transform.parent.gameObject.activeSelf);
		Assert.Single(control.cars);
		// RunUntil's result is asserted so that a timeout fails the test instead of letting it go
		// on.
		Assert.True(Host.RunUntil(() => control.raceStarted, 600));
		Assert.True(control.cars[0].GetComponent<CarController>().enabled);
		GameObject firstTimeHelp = control.firstTimeHelp.gameObject;
		// The first-time help goes away and then comes back before the help steps begin.
		Assert.True(Host.RunUntil(() => !firstTimeHelp.activeSelf, 600));
		Assert.True(Host.RunUntil(() => firstTimeHelp.activeSelf, 600));

		HelpController help = control.helpController;
		GameObject[] steps = { help.helpPedalsObj, help.helpSteeringObj, help.helpResetObj };
		foreach (GameObject step in steps) {
			Assert.True(Host.RunUntil(() => help.underlay.activeSelf, 1200));
			Assert.True(step.activeSelf);
			Assert.True(Time.timeScale < 0.001f);
			Assert.Equal(0f, Options.SoundVolume);
			Assert.Equal(0f, Options.MusicVolume);
			Host.Click(help.underlay);
			Assert.False(step.activeSelf);
			Assert.False(help.underlay.activeSelf);
			// Closing a step gives back a timeScale of 1.5 and volumes of 0.75.
			Assert.Equal(1.5f, Time.timeScale);
			Assert.Equal(0.75f, Options.SoundVolume);
			Assert.Equal(0.75f, Options.MusicVolume);
		}

		Pass(0, 0, 1, 2, 3, 0);
		// The training race count is already zero when the last checkpoint is passed, before the
		// finish overlay appears.
		Assert.Equal(0, PlayerData.trainingRaces);
		Host.RunSeconds(2);
		Assert.True(control.ui.raceFinishedOverlay.gameObject.activeSelf);
		Assert.Equal("+100", control.ui.raceFinishedOverlay.gold.GetComponentInChildren<TextMesh>().text);
		// The tutorial's finish overlay offers no race-again button.
		Assert.False(control.ui.raceFinishedOverlay.raceAgainObj.activeSelf);
		Assert.Equal(100, Global.goldCount);
		// Relaunching and then calling PlayerData.Load shows that the count and the gold were
		// saved to PlayerPrefs, not only held in memory.
		Relaunch();
		PlayerData.Load();
		Assert.Equal(0, PlayerData.trainingRaces);
		Assert.Equal(100, PlayerPrefs.GetInt("GoldCount"));
	}

	[Fact]
	public void EscapeDoesNotPauseWhileHelpShows() {
		FirstLaunchToTutorial();
		HelpController help = control.helpController;
		Assert.True(Host.RunUntil(() => help.underlay.activeSelf, 1200));
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.False(control.ui.exitOverlay.activeSelf);
		// While help shows, Escape leaves the pedals step open and the exit overlay shut.
		Assert.True(help.helpPedalsObj.activeSelf);
		Host.Click(help.underlay);
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.True(control.ui.exitOverlay.activeSelf);
	}
}
