using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary> The menu's garage, shop, video for gold and premium store, reached from the menu screens. </summary>
public class ShopTests : MenuTest {
	static void Escape() {
		Host.PressKey(KeyCode.Escape);
		Host.Run(2);
	}

	[Fact]
	public void GarageBuysACarWithGoldAndTooLittleGoldOpensNoCash() {
		LaterLaunch(gold: 1000);
		Tap(Find("GoToGarageButton"));
		GaragePane garage = GaragePane.instance;
		Assert.True(garage.gameObject.activeSelf);
		CarLock car2 = garage.carLock[0], car3 = garage.carLock[1], car4 = garage.carLock[2];
		Assert.True(car2.isLocked);
		Assert.Equal("280", car2.goldUnlockCountLabel.text);

		Tap(car2.gameObject);
		Assert.False(car2.isLocked);
		Assert.Equal(720, PlayerPrefs.GetInt("GoldCount"));
		Assert.Equal(1, PlayerPrefs.GetInt("S01CAR_2_Lock"));
		Assert.Equal("720", BarUpController.instance.goldCountLabel.text);

		// a car dearer than the gold held: the no-cash popup, nothing taken; a season's first car goes with the season
		Tap(car4.gameObject);
		Assert.False(garage.noCashPopup.activeSelf);
		Tap(car3.gameObject);
		Assert.True(car3.isLocked);
		Assert.Equal(720, Global.goldCount);
		Assert.True(garage.noCashPopup.activeSelf);
		Escape();
		Assert.False(garage.noCashPopup.activeSelf);
		Assert.True(garage.gameObject.activeSelf);
		Tap(car3.gameObject);
		Tap(Find("Garage/NoCashPopup/CloseNoCashButton"));
		Assert.False(garage.noCashPopup.activeSelf);
		Tap(car3.gameObject);
		Tap(Find("Garage/NoCashPopup/GoToShopCarNoCashButton"));
		Assert.False(garage.noCashPopup.activeSelf);
		Assert.False(garage.gameObject.activeSelf);
		Assert.True(ShopController.instance.gameObject.activeSelf);

		// back from the shop to the seasons, where Escape opens the exit overlay again
		Escape();
		Settle();
		Assert.False(ShopController.instance.gameObject.activeSelf);
		Assert.True(SeasonSelectPane.instance.gameObject.activeSelf);
		Escape();
		Assert.True(MenuController.instance.exitOverlayNew.activeSelf);

		// the garage over the shop: back to the seasons too
		Escape();
		Tap(Find("GoToShopButton"));
		Tap(Find("GoToGarageButton"));
		Escape();
		Settle();
		Assert.True(SeasonSelectPane.instance.gameObject.activeSelf);
		Escape();
		Assert.True(MenuController.instance.exitOverlayNew.activeSelf);
	}

	[Fact]
	public void ShopPacksGoToBillingWhichAnswersUnpaid() {
		LaterLaunch(gold: 5);
		Tap(Season(1));
		Tap(Find("GoToShopButton"));
		ShopController shop = ShopController.instance;
		Assert.True(shop.gameObject.activeSelf);
		Assert.False(StageSelectPane.instance.gameObject.activeSelf);
		GameObject pack1 = Find("Shop/Boxes/Packs/Pack1"), restore = Find("Shop/Boxes/RestoreButton");

		// no network: the no-net popup instead of billing, closed by its button or Escape
		Tap(pack1);
		Assert.True(shop.popupNoNet.activeSelf);
		Tap(Find("Shop/PopupNoNet/PopupNoNetCloseButton"));
		Assert.False(shop.popupNoNet.activeSelf);
		Tap(restore);
		Assert.True(shop.popupNoNet.activeSelf);
		Escape();
		Assert.False(shop.popupNoNet.activeSelf);
		Assert.True(shop.gameObject.activeSelf);

		// with a network: billing answers unpaid, restore restores nothing
		Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Tap(pack1);
		Tap(Find("Shop/Boxes/Packs/Pack3"));
		Tap(restore);
		Assert.Equal(5, PlayerPrefs.GetInt("GoldCount"));
		Assert.False(PlayerPrefs.HasKey("AdsEnabled"));
		Assert.False(AdManager.adsDisabled);
		Assert.False(shop.popupNoNet.activeSelf);

		// back to the stage screen it came from; then from the cars' no-cash popup to the shop and back
		Escape();
		Settle();
		Assert.False(shop.gameObject.activeSelf);
		Assert.True(StageSelectPane.instance.gameObject.activeSelf);
		Tap(Stage(1));
		Tap(Car(3));
		GameObject noCash = CarSelectPaneNew.instance.popupNoCash;
		Assert.True(noCash.activeSelf);
		Tap(noCash.transform.Find("GoToShopCarNoCashButton").gameObject);
		Assert.False(noCash.activeSelf);
		Assert.False(CarSelectPaneNew.instance.gameObject.activeSelf);
		Assert.True(shop.gameObject.activeSelf);
		Escape();
		Settle();
		Assert.True(CarSelectPaneNew.instance.gameObject.activeSelf);
		Assert.Equal(5, Global.goldCount);
	}

	[Fact]
	public void CompletedPurchaseAddsThePacksGoldAndTurnsAdsOff() {
		LaterLaunch();
		Tap(Find("GoToShopButton"));
		Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Tap(Find("Shop/Boxes/Packs/Pack2"));
		Assert.Equal(0, PlayerPrefs.GetInt("GoldCount"));
		// the store's answer for a paid purchase, raised here: the billing stand-in never pays
		var complete = (System.Action<PurchasableItem>)typeof(Unibiller).GetField("onPurchaseComplete", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		complete(ShopController.MoneyPack2);
		Assert.Equal(250000, PlayerPrefs.GetInt("GoldCount"));
		Assert.Equal("250000", BarUpController.instance.goldCountLabel.text);
		Assert.True(AdManager.adsDisabled);
		LaterLaunch(gold: 250000);
		Assert.True(AdManager.adsDisabled);
	}

	[Fact]
	public void VideoButtonTapClosesUnrewardedAndGivesTheVolumesBack() {
		LaterLaunch();
		Options.MusicVolume = 0.7f;
		Options.SoundVolume = 0.4f;
		AdColonyInstantVideo video = AdColonyInstantVideo.instance;
		// the season screen allows the button; its poll finds no video cached
		Assert.False(video.gameObject.activeSelf);
		// a video reported loaded (as the ad layer's loaded event does) shows it; the network then plays none
		Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		video.SetHasAd(true);
		Assert.True(video.gameObject.activeSelf);
		Host.Click(video.gameObject);
		Assert.False(video.gameObject.activeSelf);
		Assert.Equal(0.7f, Options.MusicVolume);
		Assert.Equal(0.4f, Options.SoundVolume);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, Global.goldCount);
		Assert.False(MainSettings.instance.thanksObj.activeSelf);

		// the shop's video pack: no video to show
		Tap(Find("GoToShopButton"));
		Tap(Find("Shop/Boxes/Packs/Video"));
		Assert.True(MainSettings.instance.noVideosObj.activeSelf);
		Escape();
		Assert.False(MainSettings.instance.noVideosObj.activeSelf);
		Assert.True(ShopController.instance.gameObject.activeSelf);
		Assert.Equal(0, Global.goldCount);
	}

	[Fact]
	public void PremiumStoreSlideGoesToBillingAndPremiumStaysOff() {
		LaterLaunch();
		MenuController menu = MenuController.instance;
		Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Tap(menu.unlockButton);
		Assert.True(menu.storePage.activeSelf);
		StoreUnlocker unlocker = menu.storePage.GetComponentInChildren<StoreUnlocker>();
		Host.MouseDown(unlocker.gameObject, new Vector3(200f, 300f, 0f));
		Host.MouseDrag(new Vector3(700f, 300f, 0f));
		Host.MouseDrag(new Vector3(1250f, 300f, 0f));
		Host.MouseUp(new Vector3(1250f, 300f, 0f));
		Tap(Find("StorePage/Restore"));
		Assert.False(PlayerData.premiumVersion);
		Assert.True(menu.unlockButton.activeSelf);
		Assert.True(menu.storePage.activeSelf);
		Escape();
		Assert.False(menu.storePage.activeSelf);
	}
}
