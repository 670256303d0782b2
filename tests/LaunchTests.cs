using UnityEngine;
using Xunit;

public class LaunchTests : GameTest {
	[Fact]
	public void FirstLaunchLoadsDefaultsAndAsksForMain() {
		Host.LoadScene("Loader");
		Host.Run(2);
		Assert.Equal(1, PlayerPrefs.GetInt("LaunchCnt", 0));
		Assert.Equal(1, PlayerData.trainingRaces);
		Assert.Contains("Main", Host.LevelsRequested);
	}
}
