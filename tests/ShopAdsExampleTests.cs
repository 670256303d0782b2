using MIVEFEN.Ads;
using MIVEFEN.Ads.Example;
using UnityEngine;
using Xunit;

/// <summary> The ad library's examples on the ad layer with no ad network. </summary>
public class ShopAdsExampleTests : GameTest {
	static string Shown(string start) {
		return Host.GuiTexts.FindLast(text => text.StartsWith(start));
	}

	[Fact]
	public void LoaderExampleWaitsForTheEntryAdThenGoesOnWithoutAds() {
		Host.Build(() => new GameObject("Loader").AddComponent<LoaderExample>());
		Host.RunSeconds(3f);
		Assert.Equal("Waiting for entry", Host.GuiTexts[Host.GuiTexts.Count - 1]);
		// no entry ad is cached: after the wait the loader finishes with none shown
		Host.RunSeconds(4f);
		Assert.Equal("Games: 0", Shown("Games"));
		for (int i = 0; i < 3; i++) {
			Host.ClickGui("Add game");
			Host.Frame();
		}
		// three games allow an in-game ad, but none is cached; nor is a video
		Host.ClickGui("Try show game");
		Host.ClickGui("Try show video");
		Host.Run(2);
		Assert.Equal("Games: 3", Shown("Games"));
		Assert.Equal("Can show game: False", Shown("Can show game"));
		Assert.Equal("Can show video: False", Shown("Can show video"));
		AdManagerExample ads = AdManagerBase<AdManagerExample>.Instance;
		Assert.False(ads.TryShowIngame());
		Assert.Equal(3, ads.gameCounter);
		Assert.False(ads.TryShowEntry());
	}

	[Fact]
	public void WithAdsTurnedOffTheLoaderDoesNotWait() {
		PlayerPrefs.SetInt("AdsEnabled", 1);
		Host.Build(() => new GameObject("Loader").AddComponent<LoaderExample>());
		Host.RunSeconds(1.2f);
		Assert.Equal("Games: 0", Shown("Games"));
		Assert.False(AdManagerBase<AdManagerExample>.Instance.CanShowEntry());
	}
}
