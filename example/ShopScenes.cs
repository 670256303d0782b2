using UnityEngine;

namespace Example {
	public static partial class Scenes {
		/// <summary>
		/// The menu scene's garage, gold shop, premium store, "video for gold" button and its popups, hung
		/// under the MenuController. The garage, shop and store start hidden; the buttons that open them are here.
		/// </summary>
		static partial void MainShop(MenuController menu) {
			Transform root = menu.transform;
			ShopController shop = Add<ShopController>("Shop", root);
			GaragePane garage = Add<GaragePane>("Garage", root);
			Button(garage, "GoToGarage", root);
			Button(shop, "GoToShop", root);

			// the garage: fifteen cars with their stat bars; cars 2 to 15 carry a lock bought with gold
			garage.boxes = Object("Boxes", garage.transform);
			garage.noCashPopup = Object("NoCashPopup", garage.transform);
			Button(garage, "CloseNoCash", garage.noCashPopup.transform);
			Button(shop, "GoToShopCarNoCash", garage.noCashPopup.transform);
			Button(shop, "GoToShopCarNoCash", menu.carSelect.GetComponent<CarSelectPaneNew>().popupNoCash.transform);
			garage.noCashPopup.SetActive(false);
			garage.carDetails = new CarDetails[15];
			garage.statAccel = new MeshRenderer[15];
			garage.statSpeed = new MeshRenderer[15];
			garage.statHandling = new MeshRenderer[15];
			garage.carLock = new CarLock[14];
			for (int i = 0; i < 15; i++) {
				garage.carDetails[i] = Add<CarDetails>("Car" + (i + 1), garage.boxes.transform);
				Transform car = garage.carDetails[i].transform;
				garage.statAccel[i] = Add<MeshRenderer>("Accel", car);
				garage.statSpeed[i] = Add<MeshRenderer>("Speed", car);
				garage.statHandling[i] = Add<MeshRenderer>("Handling", car);
				if (i > 0) {
					garage.carLock[i - 1] = GarageLock(car, garage.noCashPopup);
				}
			}
			// each slides out the menu screen it replaces (OptionsScenes.cs wires the options screen both ways)
			garage.seasonSelect = shop.seasonSelect = menu.seasonSelect;
			garage.stageSelect = shop.stageSelect = menu.stageSelect;
			garage.carSelect = shop.carSelect = menu.carSelect;
			garage.shop = shop.gameObject;
			shop.garage = garage.gameObject;
			garage.gameObject.SetActive(false);

			// the shop: video and three gold packs on a swiped strip, restore, the no-net popup
			shop.boxes = Object("Boxes", shop.transform);
			PaneSwipeNew packs = Add<PaneSwipeNew>("Packs", shop.boxes.transform);
			packs.panes = new Transform[4];
			for (int i = 0; i < 4; i++) {
				SelectMode pack = Add<SelectMode>(i == 0 ? "Video" : "Pack" + i, packs.transform);
				pack.gameObject.AddComponent<BoxCollider>();
				pack.currScreen = SelectMode.CurrScreen.Shop;
				pack.panelNum = i;
				pack.itemShine = new ItemShine[0];
				pack.control = packs;
				packs.panes[i] = pack.transform;
			}
			Button(shop, "Restore", shop.boxes.transform);
			shop.popupNoNet = Object("PopupNoNet", shop.transform);
			Button(shop, "PopupNoNetClose", shop.popupNoNet.transform);
			shop.popupNoNet.SetActive(false);
			shop.gameObject.SetActive(false);

			// the video offer's popups: no video to show, and the thanks with the gold won
			MainSettings settings = Add<MainSettings>("MainSettings", root);
			NoVideoPopupClose noVideos = Add<NoVideoPopupClose>("NoVideosPopup", settings.transform);
			Button(noVideos, "Close", noVideos.transform);
			settings.noVideosObj = noVideos.gameObject;
			settings.noVideosObj.SetActive(false);
			ResultPopup thanks = Add<ResultPopup>("ThanksPopup", settings.transform);
			thanks.goldAmount = Text("GoldAmount", thanks.transform);
			Button(thanks, "Close", thanks.transform);
			settings.thanksObj = thanks.gameObject;
			settings.thanksObj.SetActive(false);
			Add<AdColonyInstantVideo>("VideoButton", root).gameObject.AddComponent<BoxCollider>();

			// the premium store: the slide to unlock, restore and back; opened by the unlock button
			StorePage store = Add<StorePage>("StorePage", root);
			StoreUnlocker unlocker = Add<StoreUnlocker>("Unlocker", store.transform);
			unlocker.gameObject.AddComponent<BoxCollider>();
			unlocker.control = store;
			unlocker.mainCam = Camera.main;
			unlocker.startX = -4f;
			unlocker.endX = 4f;
			unlocker.transform.localPosition = new Vector3(unlocker.startX, 0f, 0f);
			Button(store, "BackAction", store.transform);
			RestoreButton restore = Add<RestoreButton>("Restore", store.transform);
			restore.gameObject.AddComponent<BoxCollider>();
			restore.control = store;
			restore.methodToCall = "RestoreAction";
			menu.storePage = store.gameObject;
			menu.storePage.SetActive(false);
			menu.unlockButton = Button(menu, "UnlockAction", root).gameObject;
		}

		// a garage car's lock: tapped (GarageCarUnlock) it buys the car with gold or opens the no-cash popup
		static CarLock GarageLock(Transform car, GameObject noCashPopup) {
			CarLock carLock = Add<CarLock>("Lock", car);
			Transform tf = carLock.transform;
			carLock.gameObject.AddComponent<BoxCollider>();
			carLock.gameObject.AddComponent<GarageCarUnlock>();
			carLock.isGarage = true;
			carLock.noCashPopup = noCashPopup;
			carLock.priceLabel = Text("Price", tf);
			carLock.goldUnlockCountLabel = Text("GoldPrice", tf);
			carLock.carLock = Object("LockIcon", tf);
			carLock.upBarLock = Object("UpBarLock", tf);
			carLock.lockedElements = new[] { Plane("Picture", tf).AddComponent<ItemShine>() };
			Transform select = Object("SelectButton", tf).transform;
			carLock.selectButtonLabel = Text("Label", select);
			carLock.selectButtonLockedBG = Plane("LockedBG", select);
			carLock.selectButtonUnlockedBG = Plane("UnlockedBG", select);
			carLock.selectButtonUnlockedBG.SetActive(false);
			return carLock;
		}
	}
}
