using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary> The menu's garage, shop, video for gold and premium store (M6, M7, M8, M12). </summary>
public class ShopTests : GameTest {
	MenuController menu;

	// the menu scene's part that these jobs touch, with the shop part of the example
	void OpenMenu() {
		Host.Reachability = NetworkReachability.NotReachable;
		ShopController.Init();
		Host.Build(() => {
			GameObject cam = new GameObject("Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			AudioControl audio = new GameObject("Audio").AddComponent<AudioControl>();
			audio.buttonSound = audio.gameObject.AddComponent<AudioSource>();
			audio.magicSound = audio.gameObject.AddComponent<AudioSource>();
			audio.music = audio.gameObject.AddComponent<AudioSource>();
			new GameObject("TouchLock").AddComponent<TouchLock>();
			BarUpController bar = new GameObject("Bar").AddComponent<BarUpController>();
			bar.cupCountLabel = new GameObject("Cups").AddComponent<TextMesh>();
			bar.goldCountLabel = new GameObject("Gold").AddComponent<TextMesh>();
			menu = new GameObject("Menu").AddComponent<MenuController>();
			menu.mainPane = new GameObject("MainPane").AddComponent<Pane>();
			menu.carSelectPane = new GameObject("CarSelectPane").AddComponent<CarSelectPane>();
			menu.carSelectPane.gameObject.SetActive(false);
			menu.gpsPopup = new GameObject("Gps").AddComponent<PopupGPS>();
			menu.seasonSelect = new GameObject("SeasonSelect");
			menu.stageSelect = new GameObject("StageSelect");
			menu.carSelect = new GameObject("CarSelect");
			menu.exitOverlayNew = new GameObject("ExitOverlay");
			new GameObject("Options").AddComponent<OptionsPane>().transform.parent = menu.transform;
			menu.transform.Find("Options").gameObject.SetActive(false);
			menu.seasonSelect.SetActive(false);
			menu.stageSelect.SetActive(false);
			menu.carSelect.SetActive(false);
			typeof(Example.Scenes).GetMethod("MainShop", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { menu });
		});
		Host.Run(2);
	}

	GameObject Find(string path) {
		return menu.transform.Find(path).gameObject;
	}

	[Fact]
	public void GarageBuysACarWithGoldAndTooLittleGoldOpensNoCash() {
		OpenMenu();
		Global.ChangeGoldCount(1000);
		Host.Click(Find("GarageButton"));
		Host.RunSeconds(1.2f);
		GaragePane garage = GaragePane.instance;
		Assert.True(garage.gameObject.activeSelf);
		Assert.False(TouchLock.instance.gameObject.activeSelf);
		CarLock car2 = garage.carLock[0], car3 = garage.carLock[1], car4 = garage.carLock[2];
		Assert.True(car2.isLocked);
		Assert.Equal("280", car2.goldUnlockCountLabel.text);

		Host.Click(car2.gameObject);
		Host.RunSeconds(0.5f);
		Assert.False(car2.isLocked);
		Assert.Equal(720, Global.goldCount);
		Assert.Equal(720, PlayerPrefs.GetInt("GoldCount"));
		Assert.Equal(1, PlayerPrefs.GetInt("S01CAR_2_Lock"));
		Assert.Equal("720", BarUpController.instance.goldCountLabel.text);

		// a car dearer than the gold held: no-cash popup, nothing taken; the first car of a season is the season's
		Host.Click(car3.gameObject);
		Host.Click(car4.gameObject);
		Host.Frame();
		Assert.True(car3.isLocked);
		Assert.Equal(720, Global.goldCount);
		Assert.True(garage.noCashPopup.activeSelf);
		Host.Click(Find("Garage/NoCashPopup/Close"));
		Host.Frame();
		Assert.False(garage.noCashPopup.activeSelf);
		Host.Click(car3.gameObject);
		Host.Click(Find("Garage/NoCashPopup/GoToShop"));
		Host.RunSeconds(1.2f);
		Assert.False(garage.noCashPopup.activeSelf);
		Assert.False(garage.gameObject.activeSelf);
		Assert.True(ShopController.instance.gameObject.activeSelf);
	}

	[Fact]
	public void ShopPacksGoToBillingWhichAnswersUnpaid() {
		OpenMenu();
		Host.Click(Find("ShopButton"));
		Host.RunSeconds(1.2f);
		ShopController shop = ShopController.instance;
		Assert.True(shop.gameObject.activeSelf);
		GameObject pack1 = Find("Shop/Boxes/Packs/Pack1"), restore = Find("Shop/Boxes/Restore");

		// no network: the no-net popup instead of billing, closed by its button or Back
		Host.Click(pack1);
		Host.Frame();
		Assert.True(shop.popupNoNet.activeSelf);
		Host.Click(Find("Shop/PopupNoNet/Close"));
		Host.Frame();
		Assert.False(shop.popupNoNet.activeSelf);
		Host.Click(restore);
		Host.Frame();
		Assert.True(shop.popupNoNet.activeSelf);
		menu.Back();
		Assert.False(shop.popupNoNet.activeSelf);
		Assert.True(shop.gameObject.activeSelf);

		// with a network: billing answers unpaid, restore restores nothing
		Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Host.Click(pack1);
		Host.Click(Find("Shop/Boxes/Packs/Pack3"));
		Host.Click(restore);
		Host.Frame();
		Assert.Equal(0, Global.goldCount);
		Assert.False(PlayerPrefs.HasKey("AdsEnabled"));
		Assert.False(AdManager.adsDisabled);
		Assert.False(shop.popupNoNet.activeSelf);
	}

	[Fact]
	public void CompletedPurchaseAddsThePacksGoldAndTurnsAdsOff() {
		OpenMenu();
		Host.Click(Find("ShopButton"));
		Host.RunSeconds(1.2f);
		Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Unibiller.TestOnlyPurchasesSucceed = true;
		Host.Click(Find("Shop/Boxes/Packs/Pack2"));
		Host.Frame();
		Assert.Equal(250000, Global.goldCount);
		Assert.Equal(250000, PlayerPrefs.GetInt("GoldCount"));
		Assert.True(AdManager.adsDisabled);
		Assert.Equal(1, PlayerPrefs.GetInt("AdsEnabled"));
	}

	[Fact]
	public void VideoButtonTapClosesUnrewardedAndGivesTheVolumesBack() {
		OpenMenu();
		Options.MusicVolume = 0.7f;
		Options.SoundVolume = 0.4f;
		AdColonyInstantVideo video = AdColonyInstantVideo.instance;
		Assert.False(video.gameObject.activeSelf);
		// the screen allows the button; the poll finds no video cached
		video.SetCanShow(true);
		Host.RunSeconds(1.5f);
		Assert.False(video.gameObject.activeSelf);
		// a video reported loaded shows the button; the network then fails to play it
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
		Host.Click(Find("ShopButton"));
		Host.RunSeconds(1.2f);
		Host.Click(Find("Shop/Boxes/Packs/Video"));
		Assert.True(MainSettings.instance.noVideosObj.activeSelf);
		menu.Back();
		Assert.False(MainSettings.instance.noVideosObj.activeSelf);
		Assert.True(ShopController.instance.gameObject.activeSelf);
		Assert.Equal(0, Global.goldCount);
	}

	[Fact]
	public void PremiumStoreSlideGoesToBillingAndPremiumStaysOff() {
		OpenMenu();
		Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Host.Click(menu.unlockButton);
		Host.Frame();
		Assert.True(menu.storePage.activeSelf);
		StoreUnlocker unlocker = menu.storePage.GetComponentInChildren<StoreUnlocker>();
		Host.MouseDown(unlocker.gameObject, new Vector3(200f, 300f, 0f));
		Host.MouseDrag(new Vector3(700f, 300f, 0f));
		Host.MouseDrag(new Vector3(1250f, 300f, 0f));
		Host.MouseUp(new Vector3(1250f, 300f, 0f));
		Host.Click(Find("StorePage/Restore"));
		Host.RunSeconds(1f);
		Assert.False(PlayerData.premiumVersion);
		Assert.True(menu.unlockButton.activeSelf);
		Assert.True(menu.storePage.activeSelf);
		Host.Click(Find("StorePage/Back"));
		Host.Frame();
		Assert.False(menu.storePage.activeSelf);
	}
}
