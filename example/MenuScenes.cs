/*
 * Builds the loader scene and the menu scene from GameObjects, using the Add, Object, Plane and
 * Text helpers, and wires each new object into the field of the game script that reads it.
 * MainMenu creates the controller, camera, top bar and audio, then calls Seasons, Stages and Cars
 * for the three swipeable screens. Each of those screens is a PaneSwipeNew whose panes are the
 * tappable boxes that Box makes. MainShop and MainOptions come last, because they look up what was
 * built before them. Most parts are set inactive right after wiring, so they start hidden.
 */
using UnityEngine;

namespace Example {
	public static partial class Scenes {
		/// <summary> The first scene: the loader with its bar, camera, labels, the prize conditions and the privacy policy window. </summary>
		static void Loader() {
			// Inside this class the simple name Loader means this method, so the type is reached
			// through global::.
			global::Loader loader = Add<global::Loader>("Loader");
			Transform root = loader.transform;
			// The field holds a GameObject, not a Camera, so the camera and the listener are added
			// to it separately.
			loader.cam = Object("LoaderCamera", root);
			loader.cam.AddComponent<Camera>();
			loader.cam.AddComponent<AudioListener>();
			loader.spinner = Object("Spinner", root);
			loader.loadingPlanes = Object("LoadingPlanes", root);
			// The spinner is the only entry in loaderObjects; the loading planes are kept only in
			// their own field.
			loader.loaderObjects = new[] { loader.spinner };
			loader.tapToContinue = Plane("TapToContinue", root);
			// LoaderClose and the BoxCollider added below sit on the same object, so a tap on that
			// collider reaches this script.
			loader.tapToContinue.AddComponent<LoaderClose>();
			loader.tapToContinue.SetActive(false);
			loader.tutorial = Object("Tutorial", root);
			loader.tutorial.SetActive(false);
			// Both labels are children of Tutorial, so each shows only when it and the tutorial
			// are active.
			loader.beforeTutorialLabel = Object("BeforeTutorialLabel", loader.tutorial.transform);
			loader.beforeTutorialLabel.SetActive(false);
			loader.afterTutorialLabel = Object("AfterTutorialLabel", loader.tutorial.transform);
			loader.afterTutorialLabel.SetActive(false);
			loader.gameLoadingLabelsParent = Object("GameLoadingLabels", root);
			loader.gameLoadingLabelsParent.SetActive(false);
			// The array Select defined at the end of this class turns the three names into a
			// GameObject[] in this order: StageName, SeasonName, TrackName.
			loader.gameLoadingLabels = new[] { "StageName", "SeasonName", "TrackName" }.Select(name => Text(name, loader.gameLoadingLabelsParent.transform).gameObject);
			loader.bar = Add<LoadingBar>("LoadingBar", root);
			// The fill's localScale.x is what Program prints as the loading percentage.
			loader.bar.tf = Plane("BarFill", loader.bar.transform).transform;
			loader.boxCollider = loader.tapToContinue.AddComponent<BoxCollider>();
			PrizeCondition prizes = Add<PrizeCondition>("PrizeCondition", root);
			// Texts numbers the labels from 1, giving Condition1 to Condition4 and Prize1 to
			// Prize4.
			prizes.prizeConditionLabels = Texts("Condition", 4, prizes.transform);
			prizes.prizeConditionValuesLabels = Texts("Prize", 4, prizes.transform);
			// The policy window is a scene root. Its Close button is the one Program finds with
			// GetComponentInChildren<ButtonNew>, so no other ButtonNew may come before it under
			// this object.
			loader.privacyPolicy = Add<PrivacyPolicy>("PrivacyPolicy");
			Button(loader.privacyPolicy, "Close", loader.privacyPolicy.transform);
			loader.privacyPolicy.gameObject.SetActive(false);
		}

		/// <summary> The menu: seasons, then a season's tiers of stages, then its cars; the bar with cups and gold, music, touch lock, exit overlay. </summary>
		static void MainMenu() {
			MenuController menu = Add<MenuController>("MenuController");
			Transform root = menu.transform;
			GameObject camera = Object("MenuCamera", root);
			// The MainCamera tag is what Camera.main looks up.
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			// The classic menu starts hidden; MainOptions later hangs its buttons, credits and car
			// and track panes under it.
			menu.menuOld = Object("MenuOld", root);
			menu.menuOld.SetActive(false);
			menu.mainPane = Add<Pane>("MainPane", menu.menuOld.transform);
			menu.menuNew = Object("MenuNew", root);
			// The new menu's screens all hang under menuNew: the top bar, the stage and car
			// screens, and the exit overlay. Seasons also places its pane there.
			Transform screens = menu.menuNew.transform;
			menu.gpsPopup = Add<PopupGPS>("PopupGPS", root);
			menu.gpsPopup.gameObject.SetActive(false);
			menu.exitOverlayNew = Object("ExitOverlay", screens);
			Button(menu, "ExitGame", menu.exitOverlayNew.transform);
			Button(menu, "CancelExitGame", menu.exitOverlayNew.transform);
			menu.exitOverlayNew.SetActive(false);
			// Program's second launch waits for this object to become inactive.
			Add<TouchLock>("TouchLock", root).gameObject.AddComponent<BoxCollider>();
			// This top bar is handed to both the season screen and the car screen as their
			// gameUpBar.
			BarUpController bar = Add<BarUpController>("GameUpBar", screens);
			bar.cupCountLabel = Text("CupCount", bar.transform);
			bar.goldCountLabel = Text("GoldCount", bar.transform);

			// These three must be set before MainOptions runs, because it copies them into the
			// options pane and reads the season swipe.
			menu.seasonSelect = Seasons(menu, bar.gameObject).gameObject;
			menu.stageSelect = Stages(screens).gameObject;
			menu.carSelect = Cars(screens, bar.gameObject).gameObject;

			AudioControl audio = Add<AudioControl>("AudioControl");
			audio.buttonSound = Add<AudioSource>("ButtonSound", audio.transform);
			audio.magicSound = Add<AudioSource>("MagicSound", audio.transform);
			audio.music = Add<AudioSource>("Music", audio.transform);
			// MainShop comes first because MainOptions searches the menu for the ShopController
			// and GaragePane it creates.
			MainShop(menu);
			MainOptions(menu);
		}

		static SeasonSelectPane Seasons(MenuController menu, GameObject gameUpBar) {
			SeasonSelectPane pane = Add<SeasonSelectPane>("SeasonSelect", menu.menuNew.transform);
			Transform root = pane.transform;
			pane.gameUpBar = gameUpBar;
			pane.flag = Plane("Flag", root);
			pane.seasonsBarBG = Plane("SeasonsBarBackground", root);
			pane.upBarSeasons = Object("UpBarSeasons", root);
			pane.movingOverlay = Object("MovingOverlay", root);
			// The Back button hangs under menuNew, not under the pane, and calls Back on the menu.
			pane.backButton = Button(menu, "Back", menu.menuNew.transform).gameObject;
			pane.swipeControl = Swipe("SeasonSwipe", root, PaneSwipeNew.CurrScreen.SeasonSelect, pane.movingOverlay);
			pane.seasonBoxes = new GameObject[5];
			for (int i = 0; i < 5; i++) {
				// Season boxes get panelNum 1 to 5, the same value as their seasonNum.
				SelectMode box = Box("Season" + (i + 1), root, pane.swipeControl, i + 1, SelectMode.CurrScreen.SeasonSelect);
				SeasonLock seasonLock = box.gameObject.AddComponent<SeasonLock>();
				seasonLock.seasonNum = i + 1;
				seasonLock.swipeControl = pane.swipeControl;
				// This is the box's own shine array, not a copy, so the lock and the box share it.
				seasonLock.lockedElements = box.itemShine;
				seasonLock.seasonLock = Object("Lock", box.transform);
				seasonLock.cupUnlockCountLabel = Text("CupPrice", seasonLock.seasonLock.transform);
				seasonLock.goldUnlockCountLabel = Text("GoldPrice", seasonLock.seasonLock.transform);
				seasonLock.selectButtonLabel = Text("SelectLabel", box.transform);
				seasonLock.selectButtonLockedBG = Plane("SelectLocked", box.transform);
				seasonLock.selectButtonUnlockedBG = Plane("SelectUnlocked", box.transform);
				// Each season gets a matching SeasonN object in the up bar, which holds its cup,
				// lock and new sign.
				Transform upBar = Object("Season" + (i + 1), pane.upBarSeasons.transform).transform;
				seasonLock.upBarCup = Object("Cup", upBar);
				seasonLock.upBarLock = Object("Lock", upBar);
				seasonLock.upBarNewSign = Object("New", upBar);
				pane.seasonBoxes[i] = box.gameObject;
			}
			// The swipe moves between the five boxes in the order they were created.
			pane.swipeControl.panes = pane.seasonBoxes.Select(box => box.transform);
			// Box gives each box exactly one shine, so index 0 is always present.
			pane.initItemShine = pane.seasonBoxes[0].GetComponent<SelectMode>().itemShine[0];
			return pane;
		}

		// the stages in their order (LocksPriceConfig's stage index), three to a tier, the last tier with one
		static readonly string[] stageNames = { "Duel", "Endurance", "Domination", "Best Speed", "Survival", "Findings", "Best Time", "Overtake", "King of the Hill", "Lap Race" };
		/// <summary>
		/// This array is indexed in step with stageNames. For example, index 7, Overtake, has the
		/// Country track.
		/// </summary>
		static readonly TrackInfo.Track[] stageTracks = { TrackInfo.Track.Country, TrackInfo.Track.City, TrackInfo.Track.Country, TrackInfo.Track.City, TrackInfo.Track.Country, TrackInfo.Track.City, TrackInfo.Track.Canyon, TrackInfo.Track.Country, TrackInfo.Track.City, TrackInfo.Track.Country };
		/// <summary>
		/// This array is also indexed in step with stageNames; Overtake's parameter is 4.
		/// </summary>
		static readonly int[] stageParams = { 1, 1, 2, 2, 3, 3, 1, 4, 4, 5 };

		static StageSelectPane Stages(Transform screens) {
			StageSelectPane pane = Add<StageSelectPane>("StageSelect", screens);
			Transform root = pane.transform;
			pane.gameObject.SetActive(false);
			// The pane is given an empty array rather than leaving the field unset.
			pane.backgroundSprites = new SpriteRenderer[0];
			pane.carClassLabel = Text("CarClass", root);
			pane.tierNameLabel = Text("TierName", root);
			pane.upBarStages = Object("UpBarStages", root);
			pane.stageBoxes = Object("StageBoxes", root);
			pane.overlays = Object("Overlays", root);
			pane.movingOverlay = Object("MovingOverlay", root);
			pane.paneSwipe = Swipe("TierSwipe", root, PaneSwipeNew.CurrScreen.StageSelect, pane.movingOverlay);
			pane.paneSwipe.tierNameLabel = pane.tierNameLabel;
			pane.tierLocks = new TierLock[4];
			pane.tracks = new TrackSelectInfo[stageNames.Length];
			pane.stageCups = new StageCup[stageNames.Length];
			for (int tier = 0; tier < 4; tier++) {
				TierLock tierLock = Add<TierLock>("Tier" + (tier + 1), pane.stageBoxes.transform);
				tierLock.tierNum = tier + 1;
				tierLock.lockObject = Object("Lock", tierLock.transform);
				tierLock.cupUnlockCountLabel = Text("CupPrice", tierLock.lockObject.transform);
				tierLock.selectButtonLabel = Text("SelectLabel", tierLock.transform);
				// The first tier starts at stage 0 and each later tier starts three stages on. For
				// tier 3, first is 9, and Mathf.Min(3, 10 - 9) gives 1, so Lap Race stands alone.
				int first = tier * 3, count = Mathf.Min(3, stageNames.Length - first);
				tierLock.lockedElements = new ItemShine[count];
				tierLock.upBarLock = new GameObject[count];
				tierLock.stageBoxLock = new GameObject[count];
				tierLock.upBarNewSign = new GameObject[count];
				tierLock.stageBoxNewSign = new GameObject[count];
				tierLock.stageBoxCups = new GameObject[count];
				tierLock.upBarCups = new GameObject[count];
				for (int j = 0; j < count; j++) {
					int stage = first + j;
					// panelNum is the stage's index across all ten stages (0 to 9), not its place
					// within the tier.
					SelectMode box = Box("Stage" + (stage + 1), tierLock.transform, pane.paneSwipe, stage, SelectMode.CurrScreen.StageSelect);
					TrackSelectInfo info = pane.tracks[stage] = box.gameObject.AddComponent<TrackSelectInfo>();
					info.displayName = stageNames[stage];
					info.track = stageTracks[stage];
					info.isReverse = stageNames[stage] == "Domination" || stageNames[stage] == "Overtake"; // on the Highway, the Country track reversed
					info.additionalParam = stageParams[stage];
					info.selectedTrackNum = stage;
					// The mode number is one more than the index, so Duel is 1 and Lap Race is 10.
					info.gameMode = (TrackSelectInfo.GameMode)(stage + 1);
					info.trackName = Text("TrackName", box.transform);
					// Either way the label shows the track's enum name.
					info.trackName.text = info.track == TrackInfo.Track.City ? "City" : info.track.ToString();
					StageCup cup = pane.stageCups[stage] = box.gameObject.AddComponent<StageCup>();
					cup.stageNum = stage + 1;
					// Each stage gets its own UpBarCup under upBarStages, and all of them share
					// one name. The tier arrays below reach their Lock, New and Cups children by
					// j.
					cup.upBar = Object("UpBarCup", pane.upBarStages.transform);
					// The assignment inside the parentheses stores the Cups object in the tier's
					// array, and its transform then parents the three cups.
					Transform cups = (tierLock.stageBoxCups[j] = Object("Cups", box.transform)).transform;
					cup.stageCups = new[] { Object("Cup1", cups), Object("Cup2", cups), Object("Cup3", cups) };
					tierLock.lockedElements[j] = box.itemShine[0];
					tierLock.stageBoxLock[j] = Object("Lock", box.transform);
					tierLock.stageBoxNewSign[j] = Object("New", box.transform);
					tierLock.upBarLock[j] = Object("Lock", cup.upBar.transform);
					tierLock.upBarNewSign[j] = Object("New", cup.upBar.transform);
					tierLock.upBarCups[j] = Object("Cups", cup.upBar.transform);
				}
				pane.tierLocks[tier] = tierLock;
			}
			// The swipe's panes are the tiers, so one swipe moves a whole tier of up to three
			// stages.
			pane.paneSwipe.panes = pane.tierLocks.Select(tierLock => tierLock.transform);
			return pane;
		}

		static CarSelectPaneNew Cars(Transform screens, GameObject gameUpBar) {
			CarSelectPaneNew pane = Add<CarSelectPaneNew>("CarSelect", screens);
			Transform root = pane.transform;
			pane.gameObject.SetActive(false);
			pane.gameUpBar = gameUpBar;
			pane.carBoxes = Object("CarBoxes", root);
			pane.upBar = Object("UpBar", root);
			// The car screen's swipe has no moving overlay.
			pane.paneSwipe = Swipe("CarSwipe", root, PaneSwipeNew.CurrScreen.CarSelect, null);
			pane.popupNoCash = Object("PopupNoCash", root);
			Button(pane, "CloseNoCash", pane.popupNoCash.transform);
			pane.popupNoCash.SetActive(false);
			// Chained assignment makes all five season fields refer to one shared array of three.
			// The same holds for the materials and textures below.
			pane.season01cars = pane.season02cars = pane.season03cars = pane.season04cars = pane.season05cars = new Sprite[3];
			pane.season01materials = pane.season02materials = pane.season03materials = pane.season04materials = pane.season05materials = new Material[3];
			pane.season01textures = pane.season02textures = pane.season03textures = pane.season04textures = pane.season05textures = new Texture2D[3];
			pane.season01carNames = new[] { "BMW 328i E36", "Ford Fiesta", "Porsche 911 GT3" };
			pane.season02carNames = new[] { "Nissan Skyline", "Aston Martin V12 Vantage GT3", "Dodge Viper" };
			pane.season03carNames = new[] { "Ford Mustang GT", "Chevrolet Chevelle SS", "Plymouth Cuda" };
			pane.season04carNames = new[] { "Blaze", "Vice", "Sunstorm" };
			// Each season has three names, one for each of the three boxes.
			pane.season05carNames = new[] { "Audi R10", "Audi R10", "R18" };
			pane.allSeasonsCarClasses = new[] { "Casual Fast", "Fast & Furious", "Muscle Classic", "GT", "Le Mans" };
			// Only three car boxes exist.
			SelectMode[] boxes = new SelectMode[3];
			for (int i = 0; i < 3; i++) {
				// Car boxes get panelNum 0 to 2, while carNum below runs from 1 to 3.
				SelectMode box = boxes[i] = Box("Car" + (i + 1), pane.carBoxes.transform, pane.paneSwipe, i, SelectMode.CurrScreen.CarSelect);
				box.gameObject.AddComponent<CarDetails>();
				box.gameObject.AddComponent<Car>();
				CarLock carLock = box.gameObject.AddComponent<CarLock>();
				carLock.carNum = i + 1;
				carLock.noCashPopup = pane.popupNoCash;
				carLock.lockedElements = box.itemShine;
				carLock.priceLabel = Text("Price", box.transform);
				carLock.carLock = Object("Lock", box.transform);
				carLock.goldUnlockCountLabel = Text("GoldPrice", carLock.carLock.transform);
				carLock.selectButtonLabel = Text("SelectLabel", box.transform);
				carLock.selectButtonLockedBG = Plane("SelectLocked", box.transform);
				carLock.selectButtonUnlockedBG = Plane("SelectUnlocked", box.transform);
				// The up bar's locks are named Lock1 to Lock3, one per box.
				carLock.upBarLock = Object("Lock" + (i + 1), pane.upBar.transform);
			}
			// Every array here is gathered from boxes in the same order, so index i means box i in
			// all of them.
			pane.carDetails = boxes.Select(box => box.GetComponent<CarDetails>());
			pane.car = boxes.Select(box => box.GetComponent<Car>());
			pane.carLocks = boxes.Select(box => box.GetComponent<CarLock>());
			// These Selects create objects as they map: a Picture under each box, and three Name
			// labels with the same name under the up bar.
			pane.backgroundSprites = boxes.Select(box => Add<SpriteRenderer>("Picture", box.transform));
			pane.carNameDisplayUpBar = boxes.Select(box => Text("Name", pane.upBar.transform));
			pane.carNameDisplayBox = boxes.Select(box => Text("Name", box.transform));
			pane.carClass = boxes.Select(box => Text("Class", box.transform));
			pane.carPrice = boxes.Select(box => Text("CarPrice", box.transform));
			pane.statAccel = boxes.Select(box => Add<MeshRenderer>("Acceleration", box.transform));
			pane.statSpeed = boxes.Select(box => Add<MeshRenderer>("Speed", box.transform));
			pane.statHandling = boxes.Select(box => Add<MeshRenderer>("Handling", box.transform));
			pane.paneSwipe.panes = boxes.Select(box => box.transform);
			return pane;
		}

		// a box a tap selects (a season, a stage, a car), with the shine that plays before the selection goes on
		static SelectMode Box(string name, Transform parent, PaneSwipeNew control, int panelNum, SelectMode.CurrScreen screen) {
			SelectMode box = Add<SelectMode>(name, parent);
			// Without a collider, a tap cannot reach the box.
			box.gameObject.AddComponent<BoxCollider>();
			box.control = control;
			box.panelNum = panelNum;
			box.currScreen = screen;
			// The shine is a child plane whose parentObj points back at the box.
			ItemShine shine = Plane("Shine", box.transform).AddComponent<ItemShine>();
			shine.parentObj = box.gameObject;
			shine.shineTime = 2f;
			box.itemShine = new[] { shine };
			return box;
		}

		static PaneSwipeNew Swipe(string name, Transform parent, PaneSwipeNew.CurrScreen screen, GameObject movingOverlay) {
			PaneSwipeNew swipe = Add<PaneSwipeNew>(name, parent);
			swipe.gameObject.AddComponent<BoxCollider>();
			swipe.currScreen = screen;
			swipe.movingOverlay = movingOverlay;
			return swipe;
		}

		// a button that calls a method of a script by name when tapped
		static ButtonNew Button(MonoBehaviour control, string methodToCall, Transform parent) {
			// The object is named after the method, so "Close" becomes "CloseButton".
			ButtonNew button = Add<ButtonNew>(methodToCall + "Button", parent);
			button.gameObject.AddComponent<BoxCollider>();
			button.control = control;
			button.methodToCall = methodToCall;
			return button;
		}

		static GameObject Plane(string name, Transform parent) {
			return Add<MeshRenderer>(name, parent).gameObject;
		}

		static TextMesh[] Texts(string name, int count, Transform parent) {
			TextMesh[] texts = new TextMesh[count];
			for (int i = 0; i < count; i++) {
				texts[i] = Text(name + (i + 1), parent);
			}
			return texts;
		}

		/// <summary>
		/// This overload works on arrays and returns an array, which fits the array-typed fields
		/// above. Array.ConvertAll calls select once per item in order, so a Select that creates
		/// objects makes exactly one per item, and an empty input gives an empty result.
		/// </summary>
		static TResult[] Select<T, TResult>(this T[] items, System.Func<T, TResult> select) {
			return System.Array.ConvertAll(items, item => select(item));
		}
	}
}
