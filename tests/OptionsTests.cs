/*
 * Drives the menus the way a player does, through LaterLaunch, Tap, Find and Settle and the Host's
 * mouse and key events, then checks what each step leaves in PlayerPrefs, Options, AudioControl
 * and the panes. On the new options pane the steering and two volumes are set, and a second
 * LaterLaunch must read them back. The classic theme is switched on by activating menuOld; in it
 * the tests cover the options page, the controls popup, the car, skin and track choice, and the
 * credits. Swipe presses, drags and releases in separate frames, then settles, so each snap is
 * over before the next assertion.
 */
using UnityEngine;
using Xunit;

public class OptionsTests : MenuTest {
	// drags a volume slider to the place that stands for the volume given, as its options camera sees it
	static void DragVolume(string slider, float volume) {
		VolumeSlider control = Find("Options/Boxes/Audio/" + slider).GetComponent<VolumeSlider>();
		Vector3 to = control.mainCam.WorldToScreenPoint(new Vector3(2369.64f + control.startX + volume * (control.endX - control.startX), 0f, 0f));
		Host.MouseDown(control.gameObject, control.mainCam.WorldToScreenPoint(control.transform.position));
		Host.MouseDrag(to);
		Host.MouseUp(to);
	}

	[Fact]
	public void OptionsSetSteeringAndVolumesThatComeBackNextStart() {
		LaterLaunch();
		Assert.True(Options.SteeringWithGyro); // the device tilts: tilt is the default
		Tap(Find("GoToOptionsButton"));
		Assert.True(OptionsPane.instance.gameObject.activeSelf);
		Assert.False(SeasonSelectPane.instance.gameObject.activeSelf);
		Assert.True(Find("Options/Boxes/Steering/SwipeRight/SwipeRightSelected").activeInHierarchy);
		// the swipe choice is saved at once as SteeringMethod 0, before the pane is left
		Tap(Find("Options/Boxes/Steering/SwipeChosenActionButton"));
		Assert.False(Options.SteeringWithGyro);
		Assert.Equal(0, PlayerPrefs.GetInt("SteeringMethod"));
		Assert.True(Find("Options/Boxes/Steering/TiltChosenActionButton/TiltSelected").activeSelf);

		// the audio boxes take the steering boxes' place on the same pane
		Tap(Find("Options/SwitchToAudioButton"));
		Assert.False(OptionsPane.instance.steering.activeSelf);
		DragVolume("MusicSlider", 0.25f);
		// compared to three decimals, since a drag to a screen point gives a volume near 0.25
		// rather than exactly it
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("OptionsMusicVol"), 3);
		Assert.Equal(0.25f, AudioControl.instance.music.volume, 3);
		DragVolume("SoundSlider", 1.5f); // dragged past its end
		// a drag past the end is clamped to 1, both in the saved value and in the button sound
		Assert.Equal(1f, PlayerPrefs.GetFloat("OptionsSoundVol"));
		Assert.Equal(1f, AudioControl.instance.buttonSound.volume);

		// Escape leaves the options for the seasons; Settle lets the pane change finish first
		Host.PressKey(KeyCode.Escape);
		Settle();
		Assert.False(OptionsPane.instance.gameObject.activeSelf);
		Assert.True(SeasonSelectPane.instance.gameObject.activeSelf);

		// the second launch must read steering and volumes back from what the options pane saved
		LaterLaunch();
		Assert.False(Options.SteeringWithGyro);
		Assert.Equal(0.25f, Options.MusicVolume, 3);
		Assert.Equal(0.25f, AudioControl.instance.music.volume, 3);
		Assert.Equal(1f, Options.SoundVolume);
		// the music knob is placed again from the loaded volume when the audio page reopens
		Tap(Find("GoToOptionsButton"));
		Tap(Find("Options/SwitchToAudioButton"));
		Assert.Equal(-2f, Find("Options/Boxes/Audio/MusicSlider").transform.localPosition.x, 3); // a quarter along
	}

	[Fact]
	public void OptionsOpenOverTheShopAndBackGoesToTheSeasons() {
		LaterLaunch();
		Tap(Find("GoToShopButton"));
		// the options open over the shop and hide it
		Tap(Find("GoToOptionsButton"));
		Assert.True(OptionsPane.instance.gameObject.activeSelf);
		Assert.False(ShopController.instance.gameObject.activeSelf);
		Tap(Find("GoToOptionsButton")); // tapped again while open: nothing more
		// back from options opened over the shop goes to the seasons, not the shop, with season 1
		// centred
		Host.PressKey(KeyCode.Escape);
		Settle();
		Assert.False(OptionsPane.instance.gameObject.activeSelf);
		Assert.True(SeasonSelectPane.instance.gameObject.activeSelf);
		Assert.Equal(Vector3.zero, Season(1).transform.localPosition);
		// a second Escape, on the seasons, opens the exit overlay after two frames
		Host.PressKey(KeyCode.Escape);
		Host.Run(2);
		Assert.True(MenuController.instance.exitOverlayNew.activeSelf);
	}

	[Fact]
	public void ClassicOptionsPageAndControlsPopup() {
		LaterLaunch();
		MenuController.instance.menuOld.SetActive(true); // the classic theme
		Tap(Find("MenuOld/OptionsActionButton"));
		Assert.True(MenuController.instance.optionsPage.activeSelf);
		OptionsPageSwitcher pages = MenuController.instance.optionsPage.GetComponent<OptionsPageSwitcher>();
		// a page label shows its page, hides the other, turns its checkbox on and leaves the other
		// label black
		Tap(pages.soundPageLabel.gameObject);
		Assert.True(pages.soundPage.activeSelf);
		Assert.False(pages.controlsPage.activeSelf);
		Assert.Same(pages.checkboxOnMat, pages.soundPageCheckbox.material);
		Assert.Equal(Color.black, pages.controlsPageLabel.color);
		Tap(pages.controlsPageLabel.gameObject);
		Assert.True(pages.controlsPage.activeSelf);
		// the same action button that opened the options page closes it
		Tap(Find("MenuOld/OptionsActionButton"));
		Assert.False(MenuController.instance.optionsPage.activeSelf);

		// the controls popup: Escape cancels it, a choice sets the steering and goes on to the cars
		PopupControls popup = MenuController.instance.controlsPopup;
		// Toggle(true) shows the popup without any menu button
		popup.Toggle(true);
		Host.PressKey(KeyCode.Escape);
		Host.Run(2);
		Assert.False(popup.IsActive());
		popup.Toggle(true);
		Tap(Find("PopupControls/SwipeActionButton"));
		Assert.False(Options.SteeringWithGyro);
		Assert.False(popup.IsActive());
		// choosing swipe closes the popup and goes on to car select
		Assert.True(MenuController.instance.carSelectPane.IsActive());
		popup.Toggle(true);
		Tap(Find("PopupControls/TiltActionButton"));
		// choosing tilt saves SteeringMethod 1, against the swipe choice's 0
		Assert.Equal(1, PlayerPrefs.GetInt("SteeringMethod"));

		PlayerPrefs.SetFloat("OptionsMusicVol", 3f); // a saved value out of range loads as the loudest
		Options.Load();
		Assert.Equal(1f, Options.MusicVolume);
	}

	[Fact]
	public void ClassicMenuPicksCarSkinAndTrackAndStartsTheRace() {
		LaterLaunch();
		MenuController.instance.menuOld.SetActive(true);
		// car select opens on Porsche911GT3
		Tap(Find("MenuOld/PlayActionButton"));
		CarSelectPane cars = MenuController.instance.carSelectPane;
		Assert.Equal("Porsche911GT3", cars.carNameDisplay.text);
		Tap(Find("MenuOld/CarSelectPane/CarLeftActionButton")); // before the first: round to the last
		Assert.Equal("DodgeViper", cars.carNameDisplay.text);
		// the dots follow the car index: wrapped left from the first, DodgeViper lights the third
		// dot and greys the first
		Assert.Same(cars.dotGreen, cars.dots[2].material);
		Assert.Same(cars.dotGray, cars.dots[0].material);
		Tap(Find("MenuOld/CarSelectPane/CarRightActionButton"));
		Tap(Find("MenuOld/CarSelectPane/CarRightActionButton"));
		// right twice from DodgeViper wraps to index 0 and then 1, the BMW328iE36, whose details
		// are carDetails[1]
		Assert.Equal("BMW328iE36", cars.carNameDisplay.text);
		// its speed bar has the second bar lit and the third dark
		Assert.True(cars.carStatsDisplay.speedBar.bars[1].activeSelf);
		Assert.False(cars.carStatsDisplay.speedBar.bars[2].activeSelf);
		// Skin2 puts skins[2] on car 1's material and marks the third skin button selected
		Tap(Find("MenuOld/CarSelectPane/Skin2"));
		Assert.Same(cars.carDetails[1].skins[2], cars.carDetails[1].mat.mainTexture);
		Assert.Same(cars.skinButtonSelectedMat, cars.skinButtonRenderers[2].material);
		// selecting stores model and skin in raceData and saves them into the Player preference
		Tap(Find("MenuOld/CarSelectPane/SelectActionButton"));
		Assert.Equal(CarModel.BMW328iE36, Global.raceData.carInfos[0].model);
		Assert.Equal(2, Global.raceData.carInfos[0].skin);
		Assert.StartsWith("Ace;1;0,2,", PlayerPrefs.GetString("Player"));

		TrackSelectPane tracks = MenuController.instance.trackSelectPane;
		Assert.True(tracks.IsActive());
		Assert.Equal("Monza", tracks.trackNameDisplay.text);
		// left from Monza gives Desert; Track2 picks Country and marks only the third track button
		// selected
		Tap(Find("MenuOld/TrackSelectPane/TrackLeftActionButton"));
		Assert.Equal("Desert", tracks.trackNameDisplay.text);
		Tap(Find("MenuOld/TrackSelectPane/Track2"));
		Assert.Equal("Country", tracks.trackNameDisplay.text);
		Assert.Same(tracks.buttonSelectedMat, tracks.buttonRenderers[2].material);
		Assert.Same(tracks.buttonUnselectedMat, tracks.buttonRenderers[3].material);
		Host.PressKey(KeyCode.Escape); // back to the cars, and on again
		Host.Run(2);
		Assert.True(cars.IsActive());
		Tap(Find("MenuOld/CarSelectPane/SelectActionButton"));
		// the race action sets Duel with two cars and requests the Country Track level
		Host.Click(Find("MenuOld/TrackSelectPane/RaceActionButton"));
		Host.Frame();
		Assert.Equal(GameModeController.GameMode.Duel, Global.gameMode);
		Assert.Equal(2, Global.raceData.carInfos.Length);
		Assert.Contains("Country Track", Host.LevelsRequested);
	}

	/// <summary>
	/// each step gets its own frame so the swipe control sees press, move and release apart; Settle
	/// waits out the snap
	/// </summary>
	static void Swipe(GameObject target, float fromX, float fromY, float toX, float toY) {
		Host.MouseDown(target, new Vector3(fromX, fromY, 0f));
		Host.Frame();
		Host.MouseDrag(new Vector3(toX, toY, 0f));
		Host.Frame();
		Host.MouseUp(new Vector3(toX, toY, 0f));
		Settle();
	}

	[Fact]
	public void SwipesDotsAndCreditsScroll() {
		LaterLaunch();
		PaneSwipeNew seasons = SeasonSelectPane.instance.swipeControl;
		// a leftward drag of 600 pixels moves one season on: actualPosition goes from 0 to -1 and
		// season 1 sits one xPosVal to the left
		Swipe(seasons.gameObject, 900f, 360f, 300f, 360f);
		Assert.Equal(-1f, seasons.actualPosition);
		Assert.Equal(-seasons.xPosVal, Season(1).transform.localPosition.x, 2);
		// from -1 the first rightward swipe reaches 0 and the second can go no further
		Swipe(seasons.gameObject, 300f, 360f, 1200f, 360f);
		Swipe(seasons.gameObject, 300f, 360f, 1200f, 360f); // before the first season: back to it
		Assert.Equal(0f, seasons.actualPosition);
		// touched again while they snap into place, the seasons stay where the finger holds them
		Host.MouseDown(seasons.gameObject, new Vector3(900f, 360f, 0f));
		Host.Frame();
		Host.MouseDrag(new Vector3(700f, 360f, 0f));
		Host.MouseUp(new Vector3(700f, 360f, 0f));
		Host.Frame();
		// pressed again before any Settle, the snap is caught mid-way, and for the held second
		// actualPosition does not move
		Host.MouseDown(seasons.gameObject, new Vector3(700f, 360f, 0f));
		float held = seasons.actualPosition;
		Host.RunSeconds(1);
		Assert.Equal(held, seasons.actualPosition);
		Host.MouseUp(new Vector3(700f, 360f, 0f));
		Settle();
		// Dot3 jumps straight to position -3, which centres season 4
		Tap(SeasonSelectPane.instance.transform.Find("Dot3").gameObject);
		Assert.Equal(-3f, seasons.actualPosition);
		Assert.Equal(0f, Season(4).transform.localPosition.x, 2);

		MenuController.instance.menuOld.SetActive(true);
		Tap(Find("MenuOld/CreditsActionButton"));
		// the credits text moves with the Roller, driven by the CreditsSwipe object beside it
		Roller roller = MenuController.instance.creditsPage.GetComponentInChildren<Roller>();
		GameObject credits = roller.transform.parent.Find("CreditsSwipe").gameObject;
		// an upward drag of 200 pixels scrolls part way, above 0.3 and short of endY
		Swipe(credits, 640f, 100f, 640f, 300f);
		Assert.InRange(roller.transform.localPosition.y, 0.3f, roller.endY - 0.1f);
		Swipe(credits, 640f, 0f, 640f, 720f); // past the end of the text
		Swipe(credits, 640f, 0f, 640f, 720f);
		// two full-height drags leave the text stopped exactly at endY
		Assert.Equal(roller.endY, roller.transform.localPosition.y);
	}
}
