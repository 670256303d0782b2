using UnityEngine;

namespace Example {
	public static partial class Scenes {
		/// <summary>
		/// The menu's options screen (steering and audio pages, shared by the slide-in pane and the classic
		/// page), the sound, the controls popup, and the classic menu's car and track panes and credits.
		/// Buttons are the game's Button: a tap invokes the named method of their control.
		/// </summary>
		static partial void MainOptions(MenuController menu) {
			Transform root = menu.transform;
			Transform classic = menu.menuOld != null ? menu.menuOld.transform : root;

			AudioControl sound = Add<AudioControl>("AudioControl");
			sound.buttonSound = Add<AudioSource>("ButtonSound", sound.transform);
			sound.magicSound = Add<AudioSource>("MagicSound", sound.transform);
			sound.music = Add<AudioSource>("Music", sound.transform);

			OptionsPane options = Add<OptionsPane>("Options", root);
			options.transform.position = new Vector3(2369.64f, 0f, 0f); // the options screen's place, where its sliders measure from
			menu.optionsPage = options.gameObject;
			options.seasonSelect = menu.seasonSelect;
			options.stageSelect = menu.stageSelect;
			options.carSelect = menu.carSelect;
			foreach (ShopController shop in root.GetComponentsInChildren<ShopController>(true)) {
				options.shop = shop.gameObject;
			}
			foreach (GaragePane garage in root.GetComponentsInChildren<GaragePane>(true)) {
				options.garage = garage.gameObject;
			}
			options.boxes = Object("Boxes", options.transform);
			options.steering = Object("Steering", options.boxes.transform);
			options.audio = Object("Audio", options.boxes.transform);
			ButtonTo(options, "GoToOptions", root);
			ButtonTo(options, "SwitchToSteering", options.transform);
			ButtonTo(options, "SwitchToAudio", options.transform);

			OptionsControlsSwitcher controls = options.steering.AddComponent<OptionsControlsSwitcher>();
			controls.tiltRenderer = ButtonTo(controls, "TiltChosenAction", options.steering.transform).AddComponent<MeshRenderer>();
			controls.swipeLeftRenderer = ButtonTo(controls, "SwipeChosenAction", options.steering.transform).AddComponent<MeshRenderer>();
			controls.swipeRightRenderer = Object("SwipeRight", options.steering.transform).AddComponent<MeshRenderer>();
			controls.tiltSelect = Object("TiltSelected", controls.tiltRenderer.transform);
			controls.swipeLeftSelect = Object("SwipeLeftSelected", controls.swipeLeftRenderer.transform);
			controls.swipeRightSelect = Object("SwipeRightSelected", controls.swipeRightRenderer.transform);

			Camera cam = Camera.main;
			foreach (bool music in new[] { true, false }) {
				VolumeSlider slider = Add<VolumeSlider>(music ? "MusicSlider" : "SoundSlider", options.audio.transform);
				slider.isMusic = music;
				slider.startX = -200f;
				slider.endX = 200f;
				slider.mainCam = cam;
				slider.bar = Add<MeshRenderer>("Bar", options.audio.transform).transform;
			}

			OptionsPageSwitcher pages = options.gameObject.AddComponent<OptionsPageSwitcher>();
			pages.checkboxOnMat = new Material { name = "CheckboxOn" };
			pages.checkboxOffMat = new Material { name = "CheckboxOff" };
			pages.controlsPage = options.steering;
			pages.soundPage = options.audio;
			pages.controlsPageLabel = ButtonTo(pages, "SwitchToControlsPage", options.transform).AddComponent<TextMesh>();
			pages.soundPageLabel = ButtonTo(pages, "SwitchToSoundPage", options.transform).AddComponent<TextMesh>();
			pages.controlsPageCheckbox = Add<MeshRenderer>("Checkbox", pages.controlsPageLabel.transform);
			pages.soundPageCheckbox = Add<MeshRenderer>("Checkbox", pages.soundPageLabel.transform);
			options.gameObject.SetActive(false);

			menu.controlsPopup = Add<PopupControls>("PopupControls", root);
			foreach (string action in new[] { "SwipeAction", "TiltAction", "CancelAction" }) {
				ButtonTo(menu.controlsPopup, action, menu.controlsPopup.transform);
			}
			menu.controlsPopup.gameObject.SetActive(false);

			ButtonTo(menu, "OptionsAction", classic);
			ButtonTo(menu, "CreditsAction", classic);
			menu.creditsPage = Add<Credits>("Credits", classic).gameObject;
			Roller roller = Add<Roller>("CreditsText", menu.creditsPage.transform);
			roller.endY = 3f;
			Add<RollerControl>("CreditsSwipe", menu.creditsPage.transform).roller = roller;
			menu.creditsPage.SetActive(false);

			menu.carSelectPane = CarPane(classic);
			menu.trackSelectPane = TrackPane(classic);
		}

		static CarSelectPane CarPane(Transform parent) {
			CarSelectPane pane = Add<CarSelectPane>("CarSelectPane", parent);
			Transform tf = pane.transform;
			CarModel[] models = { CarModel.Porsche911GT3, CarModel.BMW328iE36, CarModel.DodgeViper };
			pane.carDetails = new CarDetails[models.Length];
			pane.dots = new MeshRenderer[models.Length];
			for (int i = 0; i < models.Length; i++) {
				CarDetails details = pane.carDetails[i] = Add<CarDetails>(models[i].ToString(), tf);
				details.gameObject.AddComponent<Car>().type = models[i];
				details.carName = models[i].ToString();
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
				skin.skinNum = i;
				pane.skinButtonRenderers[i] = skin.gameObject.AddComponent<MeshRenderer>();
			}
			pane.unlockButton = ButtonTo(pane, "UnlockAction", tf);
			pane.selectButton = ButtonTo(pane, "SelectAction", tf);
			ButtonTo(pane, "CarLeftAction", tf);
			ButtonTo(pane, "CarRightAction", tf);
			ButtonTo(pane, "BackAction", tf);
			pane.gameObject.SetActive(false);
			return pane;
		}

		static StatBars Bars(string name, Transform parent) {
			StatBars bars = Add<StatBars>(name, parent);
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
				TrackSelectInfo info = pane.tracks[i] = Add<TrackSelectInfo>(tracks[i] + "Info", tf);
				info.track = tracks[i];
				info.displayName = tracks[i].ToString();
				info.additionalParam = i == 2 ? 1 : 0; // the country track is the duel
				info.overviewMat = new Material { name = tracks[i] + "Overview" };
				TrackSelectButton button = Add<TrackSelectButton>("Track" + i, tf);
				button.control = pane;
				button.trackNum = i;
				pane.buttonRenderers[i] = button.gameObject.AddComponent<MeshRenderer>();
			}
			pane.buttonSelectedMat = new Material { name = "TrackSelected" };
			pane.buttonUnselectedMat = new Material { name = "TrackUnselected" };
			pane.trackNameDisplay = Add<TextMesh>("TrackName", tf);
			pane.trackOverview = Add<MeshRenderer>("TrackOverview", tf);
			pane.raceButton = ButtonTo(pane, "RaceAction", tf);
			pane.unlockButton = Object("Unlock", tf);
			ButtonTo(pane, "TrackLeftAction", tf);
			ButtonTo(pane, "TrackRightAction", tf);
			ButtonTo(pane, "BackAction", tf);
			pane.gameObject.SetActive(false);
			return pane;
		}

		// a button named after its action: a tap invokes the method on the control
		static GameObject ButtonTo(MonoBehaviour control, string method, Transform parent) {
			Button button = Add<Button>(method, parent);
			button.control = control;
			button.methodToCall = method;
			return button.gameObject;
		}
	}
}
