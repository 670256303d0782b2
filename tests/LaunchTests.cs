/*
 * Runs a first launch on an empty save from the Loader scene to the tutorial race, checking the
 * default player data, the launch counters, the loading bar's growth, and that the loader only
 * deactivates once the privacy policy is closed.
 */
using UnityEngine;
using Xunit;

public class LaunchTests : MenuTest {
	[Fact]
	public void FirstLaunchGoesFromTheLoaderToTheTutorialRace() {
		Host.LoadScene("Loader");
		Assert.Equal("You", PlayerData.name);
		Assert.Equal(1, PlayerData.trainingRaces);
		Assert.Equal(1, PlayerPrefs.GetInt("LaunchCnt", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("SessionCount", 0));
		Assert.Equal(0.2f, Loader.instance.bar.tf.localScale.x, 3);
		// RunUntil's result is asserted, so a track that is never requested within the limit of
		// 600 fails the test instead of passing silently.
		Assert.True(Host.RunUntil(() => Host.LevelsRequested.Contains("Monza Track"), 600));
		Assert.Equal("Main", Host.LevelsRequested[0]);
		Assert.True(Loader.instance.bar.tf.localScale.x > 0.5f);
		Assert.True(MenuController.isTrialRace);
		Assert.Equal(CarModel.Porsche911GT3, Global.raceData.carInfos[0].model);
		Assert.Equal(TrackInfo.Track.Monza, Global.raceData.trackInfo.track);
		// the privacy policy shows over the tutorial's level; its close lets the loader hand over to the race
		Assert.True(Host.RunUntil(() => Loader.instance.privacyPolicy.gameObject.activeSelf, 600));
		Assert.Equal("Monza Track", Application.loadedLevelName);
		Assert.True(Loader.instance.gameObject.activeSelf);
		// Closing the policy is what lets the loader step aside; the two frames after it give that
		// handover time to run.
		Host.Click(Loader.instance.privacyPolicy.GetComponentInChildren<ButtonNew>().gameObject);
		Host.Run(2);
		Assert.True(Loader.instance.privacyClosed);
		Assert.False(Loader.instance.gameObject.activeSelf);
	}
}
