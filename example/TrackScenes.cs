/*
 * Builds a track level entirely in code: Track creates the GameController and hangs its cameras,
 * race UI, timer and help screens under it, then picks the track content from the level's
 * TrackInfo. The Desert gets a scene object from DesertTrack; every other track gets three prefabs
 * from TrackPrefab, which lays trackPointCount buoys around a circle whose circumference is
 * trackPointCount times trackPointSpacing. Buoy is the only way the layout code indexes that
 * circle, so checkpoints and start slots can use offsets past either end. Prefabs registers the
 * Resources-path objects (car packs, shadow, desert extra points) and the "Car" layer that each
 * car's collider asks for by name.
 */
using UnityEngine;

namespace Example {
	public static partial class Scenes {
		// the track layout stands in for the art: a loop of evenly spaced buoys, which are also the AI's "TrackPoints"
		const int trackPointCount = 557;
		const float trackPointSpacing = 10f;

		/// <summary>
		/// A track level: the GameController with its cameras, the race UI (readouts, countdown, overlays,
		/// buttons wired to UIControl's handlers), the timer, the help screens and the track prefabs it spawns.
		/// </summary>
		static void Track(string level) {
			// Everything in the level hangs under this object, so the root transform is what the
			// UI, timer, help and controls are parented to.
			GameController control = Add<GameController>("GameController");
			Transform root = control.transform;
			Add<SettingsMenu>("SettingsMenu", root);

			Camera main = Add<Camera>("MainCamera", root);
			main.tag = "MainCamera";
			main.gameObject.AddComponent<CarCameras>();
			control.camControl = main.gameObject.AddComponent<CarCamerasController>();
			MainCam startCams = main.gameObject.AddComponent<MainCam>();
			// The five intro cameras start inactive under the main camera; the same five, in this
			// order, are handed to the race-finished overlay below.
			startCams.monzaCam = Hidden("MonzaCam", main.transform);
			startCams.aznomCam = Hidden("AznomCam", main.transform);
			startCams.countryCam = Hidden("CountryCam", main.transform);
			startCams.highwayCam = Hidden("HighwayCam", main.transform);
			startCams.canyonCam = Hidden("CanyonCam", main.transform);
			control.auxCam = Object("AuxCamera", root);
			control.auxCam.AddComponent<Camera>();
			control.auxCam.AddComponent<CarCameras>();

			// RaceUI has to run before the next line, which reaches into the overlay it builds.
			control.ui = RaceUI(control, root);
			control.ui.raceFinishedOverlay.startCam = new[] { startCams.monzaCam, startCams.aznomCam, startCams.countryCam, startCams.highwayCam, startCams.canyonCam };
			control.timer = Add<Timer>("Timer", root);
			// Help needs the UI already built, since HelpController keeps a reference to it.
			control.helpController = Help(control.ui, root);
			control.firstTimeHelp = control.ui.firstTimeHelp;

			TrackInfo info = new TrackInfo(level);
			// Only the Desert gets a live track in the scene; the other tracks get prefabs for the
			// GameController to spawn, one per driving variant.
			if (info.track == TrackInfo.Track.Desert) {
				control.track = DesertTrack();
			} else {
				control.normalTrackPrefab = TrackPrefab(info.track, false, false);
				control.reverseTrackPrefab = TrackPrefab(info.track, true, false);
				// The tutorial prefab is built with the same layout as the normal one, since
				// TrackPrefab only uses the tutorial flag for the object's name.
				control.tutorialPrefab = TrackPrefab(info.track, false, true);
			}
			// The normal-race mode prefab carries an empty checkpoint array rather than a null
			// one.
			control.gameModePrefab = Host.Prefab(() => {
				GameModeController normalRace = Add<GameModeController>("NormalRace");
				normalRace.checkpoints = new Transform[0];
				return normalRace.gameObject;
			});

			TrackControls(root);
		}

		/// <summary>
		/// Creates an object that starts inactive, for overlays and panels that something shows
		/// later.
		/// </summary>
		static GameObject Hidden(string name, Transform parent) {
			GameObject go = Object(name, parent);
			go.SetActive(false);
			return go;
		}

		// a readout shown inside its own panel (the parent the UI hides per mode)
		static TextMesh Readout(string name, Transform parent) {
			// The text is a child of its panel, so hiding the panel (as the mode readouts below
			// do) hides the text with it.
			return Text(name, Object(name + "Panel", parent).transform);
		}

		// a tap target that calls one of a control's handlers by name
		static GameObject Tap(string name, Transform parent, MonoBehaviour control, string method) {
			global::Button button = Add<global::Button>(name, parent);
			button.gameObject.AddComponent<BoxCollider>();
			button.gameObject.AddComponent<MeshRenderer>();
			button.control = control;
			button.methodToCall = method;
			return button.gameObject;
		}

		static UIControl RaceUI(GameController control, Transform root) {
			UIControl ui = Add<UIControl>("UI", root);
			Transform tf = ui.transform;
			// The UI object carries its own camera, so the race UI renders separately from
			// MainCamera and AuxCamera.
			ui.gameObject.AddComponent<Camera>();

			ui.countdown = Add<Countdown>("Countdown", tf);
			ui.countdown.gameObject.AddComponent<TextMesh>();
			ui.countdown.gameObject.AddComponent<MeshRenderer>();
			ui.countdown.gameObject.AddComponent<AudioSource>();
			ui.countdown.soundClips = new[] { new AudioClip { name = "Beep" }, new AudioClip { name = "Go" } };
			ui.countdown.gameObject.SetActive(false);

			ui.lapDisplay = Readout("Lap", tf);
			// The best lap shares the Lap panel, so it is shown and hidden together with the lap
			// readout.
			ui.bestLapDisplay = Text("BestLap", ui.lapDisplay.transform.parent);
			ui.timeDisplay = Readout("Time", tf);
			ui.placeDisplay = Text("Place", tf);
			ui.placeDisplay.gameObject.SetActive(false);
			ui.speedDisplay = Add<SpeedDisplay>("Speed", tf);
			ui.speedDisplay.speedDisplay = Text("SpeedText", ui.speedDisplay.transform);
			ui.speedDisplay.speedBarMaterial = new Material();
			ui.wrongWayDisplay = Add<WrongWayDisplay>("WrongWay", tf);
			Add<MeshRenderer>("WrongWaySign", ui.wrongWayDisplay.transform).enabled = false;

			// the in-race buttons
			Tap("Pause", tf, ui, "MenuAction");
			GameObject reset = Tap("Reset", tf, ui, "ResetCarAction");
			GameObject camera = Tap("Camera", tf, ui, "AuxCamAction");
			Tap("Settings", tf, ui, "SettingsAction");
			Tap("Help", tf, ui, "HelpAction");
			// Only Reset and Camera are hidden along with the settings; Pause, Settings and Help
			// stay.
			ui.buttonsToHideWithSettings = new[] { reset, camera };

			ui.exitOverlay = Hidden("ExitOverlay", tf);
			// The pause overlay's three choices all call handlers on the same UIControl as the
			// in-race buttons.
			Tap("Resume", ui.exitOverlay.transform, ui, "CancelExitAction");
			Tap("Restart", ui.exitOverlay.transform, ui, "RaceAgainAction");
			Tap("Quit", ui.exitOverlay.transform, ui, "ConfirmExitAction");

			IngameHelp help = Add<IngameHelp>("IngameHelp", tf);
			ui.ingameHelp = help.gameObject;
			help.steerTilt = Object("SteerTilt", help.transform);
			help.steerTiltBG = Object("SteerTiltBG", help.transform);
			help.steerSwipe = Object("SteerSwipe", help.transform);
			ui.ingameHelp.SetActive(false);

			ui.tutorialLabels = Hidden("TutorialLabels", tf);
			Add<TrainingRaceCountDisplay>("TrainingRaceCount", tf).gameObject.AddComponent<TextMesh>();
			ui.firstTimeHelp = Add<FirstTimeHelp>("FirstTimeHelp", tf);

			// the game modes' readouts, each in a panel hidden until its mode shows it
			GameObject[] stats = new GameObject[7];
			// The order of these names must match the field assignments that follow, which read
			// stats by index 0 to 6.
			string[] statNames = { "FirstPassed", "Meters", "PlayerFirst", "OpponentFirst", "PassSpeed", "Eliminated", "Collected" };
			for (int i = 0; i < stats.Length; i++) {
				stats[i] = Readout(statNames[i], tf).gameObject;
				// The panel, not the text, is deactivated, so the field keeps a live text object
				// that shows once its mode turns the panel on.
				stats[i].transform.parent.gameObject.SetActive(false);
			}
			ui.firstPassed_duel = stats[0];
			ui.metersStat_Endurance = stats[1];
			ui.playerFirst_Domination = stats[2];
			ui.oponentFirst_Domination = stats[3];
			ui.passSpeed_BestSpeed = stats[4];
			ui.eliminatedPlayer_Survival = stats[5];
			ui.collected_Findings = stats[6];
			ui.points_Koth = Hidden("KingOfTheHillPoints", tf);
			// Four name and points rows, the same count as the race's start locations and result
			// places.
			ui.playerName_Koth = new TextMesh[4];
			ui.playerPoints_Koth = new TextMesh[4];
			for (int i = 0; i < 4; i++) {
				ui.playerName_Koth[i] = Text("Name" + i, ui.points_Koth.transform);
				ui.playerPoints_Koth[i] = Text("Points" + i, ui.points_Koth.transform);
			}

			ui.raceFinished = Hidden("RaceFinished", tf);
			ui.raceFinishedText = Object("RaceFinishedText", ui.raceFinished.transform);
			ui.raceFinishedText.AddComponent<MeshRenderer>();
			// ResultOverlay wires its Race Again and Back buttons to this UIControl, which is why
			// the UI is passed in.
			ui.raceFinishedOverlay = ResultOverlay(ui, tf);

			ui.raterWindow = Hidden("RaterWindow", tf);
			ui.raterButtons = Object("RaterButtons", ui.raterWindow.transform);
			Tap("Rate13", ui.raterButtons.transform, ui, "Rate13");
			Tap("Rate45", ui.raterButtons.transform, ui, "Rate45");
			Tap("RateLater", ui.raterButtons.transform, ui, "RateLater");
			// The thanks button starts hidden inside the rater window, apart from the three rating
			// choices.
			ui.raterThankButton = Tap("RaterThanks", ui.raterWindow.transform, ui, "RaterThanks");
			ui.raterThankButton.SetActive(false);
			ui.raterText = Text("RaterText", ui.raterWindow.transform);

			// the video-for-gold button (it hides itself) and its reward popup
			AdColonyInstantVideo video = Add<AdColonyInstantVideo>("VideoForGold", tf);
			video.gameObject.AddComponent<BoxCollider>();
			ResultPopup popup = Add<ResultPopup>("VideoRewardPopup", tf);
			popup.goldAmount = Text("Gold", popup.transform);
			popup.gameObject.SetActive(false);
			// The in-race popup is handed to the video button, which is separate from the menu's
			// video button and its popups.
			video.inGameResultPopup = popup.gameObject;

			LoadingWindow window = Add<LoadingWindow>("LoadingWindow", tf);
			window.loader = Hidden("Loading", window.transform);
			LoadingOverlay overlay = Add<LoadingOverlay>("LoadingOverlay", tf);
			overlay.loadingRenderer = overlay.gameObject.AddComponent<MeshRenderer>();
			overlay.loadingCollider = overlay.gameObject.AddComponent<BoxCollider>();
			overlay.gameController = control;
			overlay.hintTutorialPostRace = Hidden("PostTrialRaceHint", overlay.transform);
			overlay.loaderMat = new Material();
			// Keeps a reference to the material the new renderer reports as shared, separate from
			// loaderMat, which is a fresh material.
			overlay.originalLoaderMat = overlay.loadingRenderer.sharedMaterial;
			return ui;
		}

		static RaceFinishedOverlay ResultOverlay(UIControl ui, Transform parent) {
			RaceFinishedOverlay overlay = Add<RaceFinishedOverlay>("RaceFinishedOverlay", parent);
			Transform tf = overlay.transform;
			overlay.timeLabel = Text("TimeLabel", tf);
			overlay.places = new RaceFinishedPlace[4];
			for (int i = 0; i < 4; i++) {
				RaceFinishedPlace place = Add<RaceFinishedPlace>("Place" + (i + 1), tf);
				place.nameDisplay = Text("Name", place.transform);
				place.timeDisplay = Text("Time", place.transform);
				place.placeDisplay = Text("Place", place.transform);
				place.playerPlace = Text("PlayerPlace", place.transform);
				place.overlay = Add<MeshRenderer>("Overlay", place.transform);
				// The numeral is the place's 1-based rank as text: "1" to "4".
				place.placeNumeral = (i + 1).ToString();
				overlay.places[i] = place;
			}
			// Swap Times calls the overlay's own handler, while Race Again, Back and Continue call
			// handlers on the UIControl.
			Tap("SwapTimes", tf, overlay, "SwapTimesAction");
			overlay.raceAgainObj = Tap("RaceAgain", tf, ui, "RaceAgainAction");
			overlay.raceAgainLabel = Text("RaceAgainLabel", overlay.raceAgainObj.transform);
			overlay.backButton = Tap("Back", tf, ui, "BackToMenuAction");
			overlay.backLabel = Object("BackLabel", overlay.backButton.transform);
			// Continue and Back call the same handler and differ only in their label objects.
			overlay.continueObj = Tap("Continue", tf, ui, "BackToMenuAction");
			overlay.continueLabel = Object("ContinueLabel", overlay.continueObj.transform);
			overlay.positionLabel = Object("PositionLabel", tf);
			overlay.borderBar = Object("BorderBar", tf);
			overlay.borderBar.AddComponent<MeshRenderer>();
			overlay.winCups = new GameObject[3];
			overlay.winCupsFull = new GameObject[3];
			for (int i = 0; i < 3; i++) {
				overlay.winCups[i] = Object("Cup" + i, tf);
				// Each cup gets an inactive "CupFull" child under it.
				overlay.winCupsFull[i] = Hidden("CupFull", overlay.winCups[i].transform);
			}
			overlay.gold = Object("Gold", tf);
			Text("GoldText", overlay.gold.transform);
			overlay.gameObject.SetActive(false);
			return overlay;
		}

		// the tutorial's help screens: a tap on the underlay closes the one showing
		static HelpController Help(UIControl ui, Transform root) {
			HelpController help = Add<HelpController>("Help", root);
			help.uiControl = ui;
			help.underlay = Hidden("Underlay", help.transform);
			help.underlay.AddComponent<BoxCollider>();
			// HelpClick gets the controller directly, so a tap on the underlay goes back to this
			// HelpController.
			help.underlay.AddComponent<HelpClick>().helpController = help;
			help.helpPedals = Add<HelpPedals>("HelpPedals", help.transform);
			help.helpPedals.rend = help.helpPedals.gameObject.AddComponent<MeshRenderer>();
			help.helpPedals.label = Text("Label", help.helpPedals.transform);
			help.helpPedals.swipeMat = new Material();
			help.helpPedalsObj = help.helpPedals.gameObject;
			help.helpSteeringObj = Object("HelpSteering", help.transform);
			help.helpSteering = Add<HelpSteering>("Wheel", help.helpSteeringObj.transform);
			help.helpSteering.label = Text("Label", help.helpSteeringObj.transform);
			help.helpSteering.swipeTut = Hidden("SwipeTutorial", help.helpSteeringObj.transform);
			help.helpResetObj = Object("HelpReset", help.transform);
			// All three help screens start inactive, like the underlay.
			help.helpPedalsObj.SetActive(false);
			help.helpSteeringObj.SetActive(false);
			help.helpResetObj.SetActive(false);
			return help;
		}

		/// <summary>
		/// A track (a prefab the GameController spawns): checkpoints, start locations and buoys on a loop, the
		/// AI's "TrackPoints" on the same loop. The start buoy sits at (0, 0, 20) heading +z in the direction
		/// of travel, where TrackController puts the player's start location on Monza.
		/// </summary>
		static GameObject TrackPrefab(TrackInfo.Track track, bool reversed, bool tutorial) {
			return Host.Prefab(() => {
				TrackController controller = Add<TrackController>(track + (reversed ? "Reversed" : tutorial ? "Tutorial" : "") + "Track");
				Transform tf = controller.transform;
				// the start buoy that TrackController.Init sets for each track (the test track keeps the prefab's own),
				// and the way the buoy numbers run
				int start = track == TrackInfo.Track.Monza ? 342 : track == TrackInfo.Track.Canyon ? 243
					: track == TrackInfo.Track.Country ? (reversed ? 355 : 427) : 10;
				// For the test track startBuoy takes the computed start (10, the value the chain
				// gives any other track); every other track gets 0.
				controller.startBuoy = track == TrackInfo.Track.Test ? start : 0;
				// Canyon counts its buoys down when driven normally and up when reversed; every
				// other track counts down only when reversed.
				bool countingDown = track == TrackInfo.Track.Canyon ? !reversed : reversed;
				int way = countingDown ? -1 : 1;
				controller.isReverse = countingDown;
				controller.lapCount = 1;
				// Set to -1 here; the checkpoints are built below.
				controller.checkpointCount = -1;

				// the path's own object (which the AI counts as its first point) stands at the loop's centre
				float radius = trackPointCount * trackPointSpacing / (2f * Mathf.PI);
				Transform points = Object("TrackPoints", tf).transform;
				points.gameObject.tag = "TrackPoints";
				// Offsetting the path by -radius puts the buoy at angle 0 (local (radius, 0, 0))
				// at (0, 0, 20), and the start buoy is the one at angle 0.
				points.localPosition = new Vector3(-radius, 0f, 20f);
				controller.buoys = new Transform[trackPointCount];
				for (int i = 0; i < trackPointCount; i++) {
					// Angle is 0 at the start buoy and moves by way × 2π/557 per index, so on a
					// counting-down track the indices run the other way round the circle.
					float angle = way * 2f * Mathf.PI * (i - start) / trackPointCount;
					Vector3 position = new Vector3(radius * Mathf.Cos(angle), 0f, radius * Mathf.Sin(angle));
					// A yaw of -angle turns the buoy's forward axis to (-sin angle, 0, cos angle),
					// the tangent pointing toward the next buoy in the direction of travel; at the
					// start buoy that is +z.
					Quaternion heading = Quaternion.Euler(0f, -angle * Mathf.Rad2Deg, 0f);
					controller.buoys[i] = Object("Point" + i, points).transform;
					controller.buoys[i].localPosition = position;
					controller.buoys[i].localRotation = heading;
				}
				// checkpoint 0 is the start line; the others split the lap in four, on the Canyon in the eight that its Best Time counts
				controller.checkpoints = new TrackCheckpoint[track == TrackInfo.Track.Canyon ? 8 : 4];
				for (int i = 0; i < controller.checkpoints.Length; i++) {
					// Integer division spreads the checkpoints: with four on Monza (start 342, way
					// 1) the offsets are 1, 140, 279 and 418, giving buoys 343, 481, 64 and 203
					// after wrapping.
					controller.checkpoints[i] = Checkpoint("Checkpoint" + i, tf, Buoy(controller, start + way * (1 + i * trackPointCount / controller.checkpoints.Length)));
				}
				// the Highway (the Country track reversed) holds the finish line that ends Domination: a checkpoint numbered past the last
				if (track == TrackInfo.Track.Country && reversed) {
					// The finish line sits on the start buoy itself, one buoy before checkpoint 0.
					TrackCheckpoint finish = Checkpoint("FinishLine", tf, Buoy(controller, start));
					finish.gameObject.AddComponent<FinishLineController>();
					finish.num = controller.checkpoints.Length;
				}
				controller.startLocations = new Transform[4];
				for (int i = 0; i < 4; i++) {
					controller.startLocations[i] = Object("StartLocation" + i, tf).transform;
					// Slot i stands i + 1 buoys behind the start, against the direction of travel,
					// lifted one unit and turned to that buoy's heading.
					Transform behind = Buoy(controller, start - way * (i + 1));
					controller.startLocations[i].position = behind.position + Vector3.up;
					controller.startLocations[i].localRotation = behind.localRotation;
				}
				return controller.gameObject;
			});
		}

		/// <summary>
		/// The desert (a scene object): 21 checkpoints on a ring, each with its ring marker, the start positions in
		/// the middle; the track is also the AI's "TrackPoints", which heads from checkpoint to checkpoint.
		/// </summary>
		static TrackController DesertTrack() {
			DesertTrackController desert = Add<DesertTrackController>("DesertTrack");
			Transform tf = desert.transform;
			// The track object itself carries the "TrackPoints" tag, so its checkpoints double as
			// the path.
			desert.tag = "TrackPoints";
			desert.lapCount = 1;
			desert.checkpoints = new TrackCheckpoint[21];
			desert.buoys = new Transform[21];
			for (int i = 0; i < 21; i++) {
				// Checkpoint 0 sits at (0, 0, 200), and each next one is 2π/21 further round a
				// ring of radius 200.
				float angle = 2f * Mathf.PI * i / 21;
				DesertTrackCheckpoint checkpoint = Add<DesertTrackCheckpoint>("Checkpoint" + i, tf);
				checkpoint.gameObject.AddComponent<BoxCollider>().isTrigger = true;
				checkpoint.transform.localPosition = new Vector3(200f * Mathf.Sin(angle), 0f, 200f * Mathf.Cos(angle));
				checkpoint.ring = Add<MeshRenderer>("Ring", checkpoint.transform);
				desert.checkpoints[i] = checkpoint;
				// The buoys are the checkpoints' own transforms, so both arrays hold the same 21
				// positions.
				desert.buoys[i] = checkpoint.transform;
			}
			desert.startPositions = Object("StartPositions", tf);
			desert.startLocations = new Transform[4];
			for (int i = 0; i < 4; i++) {
				desert.startLocations[i] = Object("StartLocation" + i, desert.startPositions.transform).transform;
				// The start slots are in a row along x at 0, 4, 8 and 12 units, one unit up, under
				// the StartPositions object.
				desert.startLocations[i].localPosition = new Vector3(4f * i, 1f, 0f);
			}
			// The arrow is a prefab for the desert controller to spawn.
			desert.arrowPrefab = Host.Prefab(() => Add<DesertArrow>("Arrow").gameObject);
			return desert;
		}

		static TrackCheckpoint Checkpoint(string name, Transform track, Transform at) {
			TrackCheckpoint checkpoint = Add<TrackCheckpoint>(name, track);
			// A trigger collider, so a car's collider passes through it.
			checkpoint.gameObject.AddComponent<BoxCollider>().isTrigger = true;
			// Takes the buoy's world position only, not its heading.
			checkpoint.transform.position = at.position;
			return checkpoint;
		}

		static Transform Buoy(TrackController controller, int index) {
			// C# % keeps the dividend's sign, so the second modulo brings negative offsets into
			// range: -1 gives 556, and 600 gives 43.
			return controller.buoys[(index % trackPointCount + trackPointCount) % trackPointCount];
		}

		/// <summary> The objects loaded by Resources path: the car resources with every car, the shadow. </summary>
		static void Prefabs() {
			// Registers the "Car" name as layer 8, which each car's collider then looks up by name
			// in CarPack.
			Host.Layers["Car"] = 8;
			Host.Prefab("Cars/Prefabs/CarResourceManager", () => {
				CarResourceManager manager = Add<CarResourceManager>("CarResourceManager");
				manager.baseBodyMat = new Material { name = "BaseBody" };
				manager.bmwBaseBody = new Material { name = "BmwBody" };
				manager.porscheBaseBody = new Material { name = "PorscheBody" };
				manager.baseWheelMat = new Material { name = "Wheel" };
				manager.fordMustangMat = new Material { name = "MustangBody" };
				manager.canyonCubemap = new Cubemap();
				manager.monzaCubemap = new Cubemap();
				manager.basicSkidmarks = Add<Skidmarks>("Skidmarks").gameObject;
				// Each pack gets its own drivable prefab and its own four skins.
				manager.blaze = CarPack(CarModel.Blaze);
				manager.bullet = CarPack(CarModel.Bullet);
				manager.r18 = CarPack(CarModel.R18);
				manager.sunstorm = CarPack(CarModel.Sunstorm);
				manager.tsunami = CarPack(CarModel.Tsunami);
				manager.vice = CarPack(CarModel.Vice);
				manager.fordFiesta = CarPack(CarModel.FordFiesta);
				manager.porsche911Gt3 = CarPack(CarModel.Porsche911GT3);
				manager.bmw328iE36 = CarPack(CarModel.BMW328iE36);
				manager.astonMartinV12VantageGt3 = CarPack(CarModel.AstonMartinV12VantageGT3);
				manager.dodgeViper = CarPack(CarModel.DodgeViper);
				manager.nissanSkyline = CarPack(CarModel.NissanSkyline);
				manager.fordMustangGT = CarPack(CarModel.FordMustangGT);
				manager.chevroletChevelleSS = CarPack(CarModel.ChevroletChevelleSS);
				manager.plymouthCuda = CarPack(CarModel.PlymouthCuda);
				manager.audiR10_1 = CarPack(CarModel.AudiR10_1);
				manager.audiR10_2 = CarPack(CarModel.AudiR10_2);
				return manager.gameObject;
			});
			Host.Prefab("Common/Prefabs/Shadow", () => Add<MeshRenderer>("Shadow").gameObject);
			for (int i = 1; i <= 3; i++) {
				// Three Resources paths, suffixes 1 to 3, each built as an empty
				// "DesertExtraPoints" object; the lambda does not use i.
				Host.Prefab("AI/DesertExtraPoints_" + i, () => Object("DesertExtraPoints"));
			}
			ModePrefabs();
		}

		// a drivable car: body and wheel renderers, the physics parts, the collider the checkpoints see
		static CarResourcePack CarPack(CarModel model) {
			CarResourcePack pack = new CarResourcePack();
			pack.skins = new Texture2D[4];
			for (int i = 0; i < 4; i++) {
				// Skins are named after the model and index, e.g. "BlazeSkin0" to "BlazeSkin3".
				pack.skins[i] = new Texture2D { name = model + "Skin" + i };
			}
			pack.drivablePrefab = Host.Prefab(() => {
				Car car = Add<Car>("Car" + model);
				car.type = model;
				// The car controller is added disabled.
				car.gameObject.AddComponent<CarController>().enabled = false;
				car.gameObject.AddComponent<Drivetrain>().veloLimit = 40f;
				car.gameObject.AddComponent<CarDynamics>();
				car.gameObject.AddComponent<SoundController>();
				car.gameObject.AddComponent<ShadowController>();
				Add<MeshRenderer>("Body", car.transform);
				Add<MeshRenderer>("Wheels", car.transform);
				// The collider's car is set here, so CarCollider's Awake skips its search up the
				// hierarchy.
				CarCollider collider = Add<CarCollider>("Collider", car.transform);
				collider.gameObject.AddComponent<MeshCollider>();
				collider.gameObject.layer = LayerMask.NameToLayer("Car");
				collider.car = car;
				return car.gameObject;
			});
			return pack;
		}
	}
}
