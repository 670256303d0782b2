/*
 * Runs the menu scene: it sets up timing and panes on wake, moves between the older panes and the
 * newer season, stage and car screens, sends the escape button through a static back event, and
 * starts loading the race level. Each back handler shown removes itself and subscribes the handler
 * for the screen it reveals. Season select toggles the exit overlay, stage select returns to
 * season select, and car select returns to stage select. Starting a race fills Global.raceData,
 * keeps the season number in a static and loads the track level asynchronously.
 */
using System;
using System.Collections;
using UnityEngine;

/**
 * Main controller for menu scene
 */

public class MenuController : MonoBehaviour, IEscapeBackable
{
	public GameObject optionsPage, creditsPage;
	public GameObject storePage;
	public GameObject unlockButton;
	public GameObject exitOverlay;
	
	public Pane mainPane;
	public CarSelectPane carSelectPane;
	public TrackSelectPane trackSelectPane;
	/// <summary>
	/// The pane the older flow is showing. SwitchToPane hides it before showing the next one, so it
	/// must match what is on screen.
	/// </summary>
	private Pane currentPane;
	public GameObject gcDeniedPopup, noNetPopup;
	public PopupControls controlsPopup;
	public PopupGPS gpsPopup;

	/// <summary>
	/// Static, so it keeps its value through the load into the tutorial race. Start checks it and
	/// clears it when the menu loads again.
	/// </summary>
	public static bool isTrialRace;

	// for red theme
	public GameObject menuOld;
	public GameObject menuNew;
	public GameObject carSelect, seasonSelect, stageSelect;
	public GameObject mainScreen;
	public GameObject exitOverlayNew;

	/// <summary>
	/// Set in Awake. Popups and panes call back into the menu through it.
	/// </summary>
	public static MenuController instance = null;

	/// <summary>
	/// Static, so it outlives this object. OnDestroy must unsubscribe, or the handlers would stay
	/// bound to a destroyed instance.
	/// </summary>
	public static event Action backEvent;

	private void Awake()
	{
		Time.timeScale = 1.5f;
		instance = this;

		// carSelectPane is initialised before currentPane is set and the main pane is shown.
		carSelectPane.Init();

		Application.targetFrameRate = 30;

		currentPane = mainPane;

		// for async Init after OTA
		if (Loader.loaderDone) {
			EscapeButtonHandler.Register(this);
		}
		ListenForEvents();

		gpsPopup.Init();

		// Shows the main pane if the scene has it hidden.
		if (currentPane.IsActive() == false) {
			mainPane.Toggle(true);
		}

		// Starts the back chain at season select. Removing a handler that isn't subscribed does
		// nothing, so this also works on a first run.
		StopBackEvents();
		backEvent += BackFromSeasonSelect;
	}

	void Start()
	{
		// The unlock button shows only for non-premium players. RefreshLockButton keeps it in step
		// when premium is unlocked later.
		unlockButton.SetActive (!PlayerData.premiumVersion);

		Global.LateInit();

		AnalyticsManager.EnteredMenu();

		AudioControl.instance.StartMusic();

		// The flag is still true when the menu reloads after the tutorial race.
		// ShowPostTrialRaceHint clears it.
		if (isTrialRace) {
			ShowPostTrialRaceHint();
		}

	}

	public void StopBackEvents() {
		backEvent -= BackFromSeasonSelect;
		backEvent -= BackFromStageSelect;
		backEvent -= BackFromCarSelect;
	}

	public void BackFromSeasonSelect() {
		if (exitOverlayNew.activeSelf == true) {
			exitOverlayNew.SetActive (false);
		} else {
			exitOverlayNew.SetActive (true);
		}
	}

	public void BackFromStageSelect() {

		// The handler is swapped before animating, so the next escape press goes back from season
		// select and does not repeat this step.
		backEvent -= BackFromStageSelect;
		backEvent += BackFromSeasonSelect;
		StageSelectPane.instance.SlideFromBack ();
		seasonSelect.SetActive (true);

		float delay = 0.15f;

		// Invoke finds the method by name, so renaming SeasonSelectPaneSlideFromBack breaks this
		// without a compile error. The season pane slides 0.15 s after the stage pane starts.
		Invoke ("SeasonSelectPaneSlideFromBack", delay);

	}

	public void ExitGame() {
		Application.Quit ();
	}

	//exitpopupcancel button
	public void CancelExitGame(){
		exitOverlayNew.SetActive (false);
	}


	private void SeasonSelectPaneSlideFromBack() {
		SeasonSelectPane.instance.SlideFromBack ();
	}

	/// <summary>
	/// Open overlays are checked in order. The first one found either blocks the back press or is
	/// closed, and only when none is open does the chain move on to stage select.
	/// </summary>
	public void BackFromCarSelect() {

		// are u sure u want to go back from the store screen
		if (ShopController.instance != null) {
			if (ShopController.instance.gameObject.activeSelf == true) {
				return;
			}
		}

		// are u sure u want to go back from the garage screen
		if (GaragePane.instance != null) {
			if (GaragePane.instance.gameObject.activeSelf == true) {
				return;
			}
		}

		// are u sure u want to go back from the settings screen
		if (OptionsPane.instance != null) {
			if (OptionsPane.instance.gameObject.activeSelf == true) {
				return;
			}
		}


		// are we dealing with the no videos for cash?
		if (MainSettings.instance.noVideosObj.activeSelf == true) {
			MainSettings.instance.noVideosObj.SetActive (false);
			return;
		}

		// are we dealing with the you get cash becoz of videos popup?
		if (MainSettings.instance.thanksObj.activeSelf == true) {
			MainSettings.instance.thanksObj.SetActive (false);
			return;
		}


		//////// are we dealing with popupNoCashObje
		if (CarSelectPaneNew.instance.popupNoCash.activeSelf == true) {
			CarSelectPaneNew.instance.CloseNoCash ();
			return;
		}


		// The handler is swapped first, so the next escape press goes back from stage select.
		backEvent -= BackFromCarSelect;
		backEvent += BackFromStageSelect;

		TouchLock.instance.ToggleLock (true);

		CarSelectPaneNew.instance.SlideOut (); 

		// SlideStagePane is looked up by name and runs 0.3 s after the car pane starts sliding
		// out.
		Invoke ("SlideStagePane", 0.3f);
		

	}

	public void SlideStagePane() {

		stageSelect.SetActive (true);

		StageSelectPane.instance.SlideIn (false); 
			
	}

	public void Back()
	{
		// The null check is needed because invoking an event with no subscribers throws.
		if (backEvent != null) {
			backEvent();
		}
	}

	void ShowPostTrialRaceHint()
	{
		isTrialRace = false;
	}

	void OnDestroy()
	{
		// Undoes the escape registration and both static subscriptions, so nothing keeps calling
		// into this destroyed object.
		EscapeButtonHandler.Deregister(this);
		UnlistenFromEvents();
		StopBackEvents();
	}

	private void InitGameServicesIfAdFailed()
	{
	}

	/// <summary>
	/// Hides the current pane, shows the next one and records it, so the next switch hides the
	/// right pane.
	/// </summary>
	void SwitchToPane(Pane nextPane)
	{
		currentPane.Toggle(false);
		nextPane.Toggle(true);
		currentPane = nextPane;
	}

	public void ControlsChosen() {
		// With training races left, the player goes straight into the tutorial race. Otherwise the
		// player goes to season select.
		if (PlayerData.trainingRaces > 0) {
			TutorialStart();
		} else {
			SwitchToSeasonSelect();
		}
	}

	public void TutorialStart() {
		// Clears the back handlers, so escape does nothing while the tutorial loads.
		StopBackEvents();

		isTrialRace = true;
		SeasonSelectPane.wasTutorial = true;

		Global.raceData = new RaceData(new CarInfo(CarModel.Porsche911GT3, 1), 0);
		Global.raceData.trackInfo = new TrackInfo(TrackInfo.Track.Monza, false, true);
	
		StartLoadingGame();
	}

	public void ControlsCancelled() {
		controlsPopup.Toggle(false);
		AnalyticsManager.ReportEvent("Main");
	}

	public void SwitchToSeasonSelect () {
		if (controlsPopup.IsActive()) {
			controlsPopup.Toggle(false);
		}

		// An active menuOld means the older pane flow. Otherwise the red-theme main screen is
		// swapped for season select.
		if (menuOld.activeSelf == true) {
			SwitchToPane(carSelectPane);
		} else {
			mainScreen.SetActive (false);
			seasonSelect.SetActive (true);
		}


		AnalyticsManager.ReportEvent("Car Select");

	}

	public void SwitchToStageSelect () {
		SeasonSelectPane.instance.SlideOut (true, SeasonSelectPane.instantFade);
	}

	public void PrepareStageSelectToSlide () {
		stageSelect.SetActive (true);
		StageSelectPane.instance.Init ();
		StageSelectPane.instance.MoveOutsideScreen ();
	}

	public void PrepareCarSelectToSlide () {
		carSelect.SetActive (true);
		CarSelectPaneNew.instance.Init ();
		CarSelectPaneNew.instance.MoveOutsideScreen ();
	}

	public void SwitchToCarSelectNew () {
		StageSelectPane.instance.SlideOut (true);
	}


	public void ContinueFromCarSelect() {
		SwitchToPane(trackSelectPane);
		AnalyticsManager.ReportEvent("Track Select");
	}

	public void BackFromTrackSelect() {
		SwitchToPane(carSelectPane);
		AnalyticsManager.ReportEvent("Main");
	}

	public void ContinueFromTrackSelect() {
		StartLoadingGame();
	}

	void StartLoadingGame() {
		AnalyticsManager.WillEnterGame();
		AudioControl.instance.StopMusic();
		// Statics persist across the scene load, so the selected season is kept there.
		SeasonSelectPane.selSeNum = SeasonSelectPane.instance.selectedSeasonNum;
		LoadGame();
	}

	void LoadGame()
	{
		// The coroutine is started by its name as a string, so the method name must stay matched.
		StartCoroutine("LoadGameCoroutine");
	}

	IEnumerator LoadGameCoroutine() {
		// So better framerate during loading
		Application.backgroundLoadingPriority = ThreadPriority.Low;

		AsyncOperation asyncOp = 
			Application.LoadLevelAsync(Global.raceData.trackInfo.GetTrackLevelName());
		
		// Waits one frame at a time until the level has finished loading.
		while (asyncOp.isDone == false)
		{
			yield return null;
		}
	}

	public void ShowStore()
	{
		storePage.SetActive(true);
		AnalyticsManager.ReportEvent("Store");
	}

	public void StoreHidden() 
	{
		// Reports the screen the player lands back on. Nothing is reported if none of the three
		// panes is active.
		if (mainPane.IsActive()) {
			AnalyticsManager.ReportEvent("Main");
		} else if (carSelectPane.IsActive()) {
			AnalyticsManager.ReportEvent("Car Select");
		} else if (trackSelectPane.IsActive()) {
			AnalyticsManager.ReportEvent("Track Select");
		}
	}

	void RefreshLockButton()
	{
		unlockButton.SetActive (!PlayerData.premiumVersion);
	}

	void PlayAction()
	{	
		// Devices with a gyroscope or an accelerometer, and the OSX editor, go through
		// ControlsChosen. Other devices go straight to season select.
		if (Application.platform == RuntimePlatform.OSXEditor ||
		    SystemInfo.supportsGyroscope ||
		    SystemInfo.supportsAccelerometer) {
			ControlsChosen();
		} else {
			SwitchToSeasonSelect();
		}
	}

	void OptionsAction()
	{
		// Options are saved only when the page closes, not on each change.
		optionsPage.SetActive(!optionsPage.activeSelf);		
		if (optionsPage.activeSelf == false) {
			Options.Save();
			AnalyticsManager.ReportEvent("Main");
		} else {
			AnalyticsManager.ReportEvent("Options");
		}
	}

	void CreditsAction()
	{
		creditsPage.SetActive(!creditsPage.activeSelf);
		if (creditsPage.activeSelf) {
			AnalyticsManager.ReportEvent("Credits");
		} else {
			AnalyticsManager.ReportEvent("Main");
		}
	}

	void RankingAction()
	{
	}

	void AchievsAction()
	{
	}

	void GameServicesNotAuthd()
	{
	}

	void UnlockAction()
	{
		ShowStore();
	}

	void ListenForEvents()
	{
		PlayerData.PremiumUnlockedEvent += RefreshLockButton;
	}

	void UnlistenFromEvents()
	{
		PlayerData.PremiumUnlockedEvent -= RefreshLockButton;
	}
	
	void ConfirmExitAction()
	{
		Application.Quit();
	}
	
	void CancelExitAction()
	{
		exitOverlay.SetActive(false);
	}

	public void EscapeButtonAction()
	{
		Back();

	}
}
