/*
 * Builds the options screen, the controls popup, the classic menu's buttons and credits, and its
 * car and track panes, all under the menu and stored in MenuController fields. It relies on what
 * MainMenu and MainShop built first: the three screens, the shop and garage found under the menu,
 * and the season swipe, whose pane count decides how many dots are made. Each hidden part is
 * deactivated only after it is fully wired.
 */
using UnityEngine;

namespace Example {
	public static partial class Scenes {
		/// <summary>
		/// The menu's options screen (steering and audio pages, shared by the slide-in pane and the classic
		/// page), the controls popup and the classic menu's car and track panes and credits.
		/// Buttons invoke the named method of their control when tapped.
		/// </summary>
		static partial void MainOptions(MenuController menu) {
			Transform root = menu.transform;
			Transform classic = menu.menuOld.transform;

			OptionsPane options = Add<OptionsPane>("Options", root);
			// the options screen has its place in the menu, where its own camera looks and its sliders measure from
			options.transform.position = new Vector3(2369.64f, 0f, 0f);
			// This camera sits on the options object and is handed to both volume sliders as
			// mainCam.
			Camera cam = options.gameObject.AddComponent<Camera>();
			menu.optionsPage = options.gameObject;
			options.seasonSelect = menu.seasonSelect;
			options.stageSelect = menu.stageSelect;
			options.carSelect = menu.carSelect;
			// Inactive objects are searched too. Every shop gets the link back to options, but if
			// there are several, the last one found stays in options.shop. If there are none, the
			// field stays unset.
			foreach (ShopController shop in root.GetComponentsInChildren<ShopController>(true)) {
				options.shop = shop.gameObject;
				shop.options = options.gameObject;
			}
			foreach (GaragePane garage in root.GetComponentsInChildren<GaragePane>(true)) {
				options.garage = garage.gameObject;
				garage.options = options.gameObject;
			}
			options.boxes = Object("Boxes", options.transform);
			options.steering = Object("Steering", options.boxes.transform);
			options.audio = Object("Audio", options.boxes.transform);
			// This button hangs under the menu root, not the options object, so it stays reachable
			// while options is inactive.
			Button(options, "GoToOptions", root);
			Button(options, "SwitchToSteering", options.transform);
			Button(options, "SwitchToAudio", options.transform);

			OptionsControlsSwitcher controls = options.steering.AddComponent<OptionsControlsSwitcher>();
			// The renderer goes on the button's own object, so the tilt and left-swipe choices are
			// tappable. The right-swipe renderer below is a plain object with no button.
			controls.tiltRenderer = Button(controls, "TiltChosenAction", options.steering.transform).gameObject.AddComponent<MeshRenderer>();
			controls.swipeLeftRenderer = Button(controls, "SwipeChosenAction", options.steering.transform).gameObject.AddComponent<MeshRenderer>();
			controls.swipeRightRenderer = Object("SwipeRight", options.steering.transform).AddComponent<MeshRenderer>();
			controls.tiltSelect = Object("TiltSelected", controls.tiltRenderer.transform);
			controls.swipeLeftSelect = Object("SwipeLeftSelected", controls.swipeLeftRenderer.transform);
			controls.swipeRightSelect = Object("SwipeRightSelected", controls.swipeRightRenderer.transform);

			foreach (bool music in new[] { true, false }) {
				// This runs twice, first as MusicSlider (isMusic true), then as SoundSlider.
				VolumeSlider slider = Add<VolumeSlider>(music ? "MusicSlider" : "SoundSlider", options.audio.transform);
				slider.isMusic = music;
				slider.startX = -4f;
				slider.endX = 4f;
				slider.mainCam = cam;
				// The bar is a sibling under the audio page, not a child of its slider.
				slider.bar = Add<MeshRenderer>("Bar", options.audio.transform).transform;
			}

			// The page switcher shares the object with OptionsPane, so it becomes inactive with it
			// below.
			OptionsPageSwitcher pages = options.gameObject.AddComponent<OptionsPageSwitcher>();
			pages.checkboxOnMat = new Material { name = "CheckboxOn" };
			pages.checkboxOffMat = new Material { name = "CheckboxOff" };
			pages.controlsPage = options.steering;
			pages.soundPage = options.audio;
			// Each page label is a TextMesh added on its button's own object, and its checkbox is
			// a child of that label.
			pages.controlsPageLabel = Button(pages, "SwitchToControlsPage", options.transform).gameObject.AddComponent<TextMesh>();
			pages.soundPageLabel = Button(pages, "SwitchToSoundPage", options.transform).gameObject.AddComponent<TextMesh>();
			pages.controlsPageCheckbox = Add<MeshRenderer>("Checkbox", pages.controlsPageLabel.transform);
			pages.soundPageCheckbox = Add<MeshRenderer>("Checkbox", pages.soundPageLabel.transform);
			options.gameObject.SetActive(false);

			menu.controlsPopup = Add<PopupControls>("PopupControls", root);
			foreach (string action in new[] { "SwipeAction", "TiltAction", "CancelAction" }) {
				Button(menu.controlsPopup, action, menu.controlsPopup.transform);
			}
			menu.controlsPopup.gameObject.SetActive(false);

			Button(menu, "PlayAction", classic);
			Button(menu, "OptionsAction", classic);
			Button(menu, "CreditsAction", classic);
			menu.creditsPage = Add<Credits>("Credits", classic).gameObject;
			Roller roller = Add<Roller>("CreditsText", menu.creditsPage.transform);
			roller.endY = 3f;
			Add<RollerControl>("CreditsSwipe", menu.creditsPage.transform).roller = roller;
			menu.creditsPage.SetActive(false);

			// the dots under the seasons: a tap slides to that season
			PaneSwipeNew seasons = menu.seasonSelect.GetComponent<SeasonSelectPane>().swipeControl;
			// The count comes from the five panes Seasons set, so Seasons must run first. The dots
			// are numbered from 0.
			for (int i = 0; i < seasons.panes.Length; i++) {
				SetSwipeAtPos dot = Add<SetSwipeAtPos>("Dot" + i, menu.seasonSelect.transform);
				dot.control = seasons;
				dot.positionIndex = i;
			}

			menu.carSelectPane = CarPane(classic);
			menu.trackSelectPane = TrackPane(classic);
		}

		static CarSelectPane CarPane(Transform parent) {
			CarSelectPane pane = Add<CarSelectPane>("CarSelectPane", parent);
			Transform tf = pane.transform;
			// Three models, so there are three details, three dots and, below, three skin buttons
			// and three skins each.
			CarModel[] models = { CarModel.Porsche911GT3, CarModel.BMW328iE36, CarModel.DodgeViper };
			pane.carDetails = new CarDetails[models.Length];
			pane.dots = new MeshRenderer[models.Length];
			for (int i = 0; i < models.Length; i++) {
				CarDetails details = pane.carDetails[i] = Add<CarDetails>(models[i].ToString(), tf);
				details.gameObject.AddComponent<Car>().type = models[i];
				details.carName = models[i].ToString();
				// Each car's three stats are equal: 0.25, 0.5 and 0.75 for cars 0, 1 and 2.
				details.speedStat = details.accelStat = details.handlingStat = 0.25f * (i + 1);
				details.model = Object("Model", details.transform);
				details.model.SetActive(false);
				details.mat = new Material();
				details.skins = new[] { new Texture2D(), new Texture2D(), new Texture2D() };
				pane.dots[i] = Add<MeshRenderer>("Dot", tf);
			}
			pane.dotGray = new Material { name = "DotGray" };
			pane.dotGreen = new Material { name = "DotGreen" };
			pane.carNameDisplay = Add<TextMesh>("CarName", tf);
			pane.carStatsDisplay = Add<CarStatsDisplay>("CarStats", tf);
			pane.carStatsDisplay.speedBar = Bars("SpeedBar", pane.carStatsDisplay.transform);
			pane.carStatsDisplay.accelBar = Bars("AccelBar", pane.carStatsDisplay.transform);
			pane.carStatsDisplay.handlingBar = Bars("HandlingBar", pane.carStatsDisplay.transform);
			pane.skinButtonSelectedMat = new Material { name = "SkinSelected" };
			pane.skinButtonUnselectedMat = new Material { name = "SkinUnselected" };
			pane.skinButtonRenderers = new Renderer[3];
			for (int i = 0; i < 3; i++) {
				CarSkinButton skin = Add<CarSkinButton>("Skin" + i, tf);
				skin.control = pane;
				// skinNum 0 to 2 matches the three textures in each car's skins array.
				skin.skinNum = i;
				pane.skinButtonRenderers[i] = skin.gameObject.AddComponent<MeshRenderer>();
			}
			// Only the unlock and select buttons are stored; the arrow and back buttons are
			// reached by tapping alone.
			pane.unlockButton = Button(pane, "UnlockAction", tf).gameObject;
			pane.selectButton = Button(pane, "SelectAction", tf).gameObject;
			Button(pane, "CarLeftAction", tf);
			Button(pane, "CarRightAction", tf);
			Button(pane, "BackAction", tf);
			pane.gameObject.SetActive(false);
			return pane;
		}

		static StatBars Bars(string name, Transform parent) {
			StatBars bars = Add<StatBars>(name, parent);
			// Each stat display gets four bar objects, Bar0 to Bar3.
			bars.bars = new GameObject[4];
			for (int i = 0; i < bars.bars.Length; i++) {
				bars.bars[i] = Object("Bar" + i, bars.transform);
			}
			return bars;
		}

		static TrackSelectPane TrackPane(Transform parent) {
			TrackSelectPane pane = Add<TrackSelectPane>("TrackSelectPane", parent);
			Transform tf = pane.transform;
			TrackInfo.Track[] tracks = { TrackInfo.Track.Monza, TrackInfo.Track.Canyon, TrackInfo.Track.Country, TrackInfo.Track.Desert };
			pane.tracks = new TrackSelectInfo[tracks.Length];
			pane.buttonRenderers = new Renderer[tracks.Length];
			for (int i = 0; i < tracks.Length; i++) {
				// Joining the enum to a string uses its name, giving for example MonzaInfo.
				TrackSelectInfo info = pane.tracks[i] = Add<TrackSelectInfo>(tracks[i] + "Info", tf);
				info.track = tracks[i];
				info.displayName = tracks[i].ToString();
				info.additionalParam = i == 2 ? 1 : 0; // the country track is the duel
				info.overviewMat = new Material { name = tracks[i] + "Overview" };
				TrackSelectButton button = Add<TrackSelectButton>("Track" + i, tf);
				button.control = pane;
				// trackNum indexes both tracks and buttonRenderers, which are filled in the same
				// loop.
				button.trackNum = i;
				pane.buttonRenderers[i] = button.gameObject.AddComponent<MeshRenderer>();
			}
			pane.buttonSelectedMat = new Material { name = "TrackSelected" };
			pane.buttonUnselectedMat = new Material { name = "TrackUnselected" };
			pane.trackNameDisplay = Add<TextMesh>("TrackName", tf);
			pane.trackOverview = Add<MeshRenderer>("TrackOverview", tf);
			pane.raceButton = Button(pane, "RaceAction", tf).gameObject;
			// Unlock is a plain object, not a Button, so tapping it calls nothing.
			pane.unlockButton = Object("Unlock", tf);
			Button(pane, "TrackLeftAction", tf);
			Button(pane, "TrackRightAction", tf);
			Button(pane, "BackAction", tf);
			pane.gameObject.SetActive(false);
			return pane;
		}
	}
}
