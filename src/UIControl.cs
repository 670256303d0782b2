/*
 * Drives the in-race heads-up display. Init picks either a tutorial layout or a per-mode layout.
 * Race events from the game controller then reveal the position readout, the finish banner and the
 * result overlay. Button handlers pass restart, quit, settings, camera and car-reset requests on
 * to the controller. Pausing freezes Time.timeScale and shows the exit overlay, and every resume
 * path shown sets the scale to 1.5. The escape handler reaches this object only while it is
 * enabled, and the rating choices end by loading the Main scene.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using MIVEFEN.Rater.Standard;

public class UIControl : MonoBehaviour, IEscapeBackable
{
	/// <summary>
	/// Assigned in Init rather than Awake, so it stays null until the game controller has
	/// initialised this UI.
	/// </summary>
	public static UIControl instance;

    //rating
    public GameObject raterWindow;
    public GameObject raterButtons;
    public GameObject raterThankButton;
    public TextMesh raterText;

    private GameController control;

    public Countdown countdown;

	public TextMesh lapDisplay;
    public TextMesh bestLapDisplay;
	public TextMesh timeDisplay;
	public TextMesh placeDisplay;

    public SpeedDisplay speedDisplay;
    public GameObject[] buttonsToHideWithSettings;
    public RaceFinishedOverlay raceFinishedOverlay;
    /// <summary>
    /// False until SetForRaceStarted, and false again for one second after each reset, which blocks
    /// repeated resets.
    /// </summary>
    private bool resetAvailable;
    public WrongWayDisplay wrongWayDisplay;

    public GameObject exitOverlay;

    public GameObject ingameHelp;
    public FirstTimeHelp firstTimeHelp;
    public GameObject tutorialLabels;
    /// <summary>
    /// Counts BlinkTutorial calls and is never reset, so the blink sequence runs once per instance.
    /// </summary>
    private int tutorialBlinkedTimes;
    public bool isTutorial;

    public GameObject firstPassed_duel, metersStat_Endurance, playerFirst_Domination, oponentFirst_Domination,
        passSpeed_BestSpeed, eliminatedPlayer_Survival, collected_Findings;
    public GameObject points_Koth;
    public TextMesh[] playerName_Koth, playerPoints_Koth;

    public GameObject raceFinished, raceFinishedText;

    /// <summary>
    /// Time scale captured when the pause menu opens.
    /// </summary>
    private float prevTimeScale;

    private float musicVolume, soundVolume;
	
	/// <summary>
	/// Must run before the race-event methods below, since it sets instance and the controller they
	/// use. The tutorial takes precedence: with any training races left, mode panels are never set
	/// up, and the lap, time and best-lap readouts are hidden.
	/// </summary>
	public void Init(GameController control)
	{
		instance = this;
		this.control = control;
        countdown.Init();

        if (PlayerData.trainingRaces > 0)
        { 
           isTutorial = true;
            raceFinishedOverlay.SetForTutorial();
            BlinkTutorial();
            lapDisplay.transform.parent.gameObject.SetActive(false);
            timeDisplay.transform.parent.gameObject.SetActive(false);
            bestLapDisplay.gameObject.SetActive(false);

        }else if (Global.gameMode != GameModeController.GameMode.None)
        {
            SetUiForGameMode();
        }
    }

    /// <summary>
    /// Each mode turns on the parent of its stat object and hides the readouts it does not use.
    /// Modes without a case keep the scene's default layout, and Survival is the only case that
    /// explicitly shows the time panel.
    /// </summary>
    private void SetUiForGameMode()
    {
        switch (Global.gameMode)
        {
            case GameModeController.GameMode.Duel:
                firstPassed_duel.transform.parent.gameObject.SetActive(true);
                timeDisplay.transform.parent.gameObject.SetActive(false);
                break;
            case GameModeController.GameMode.Endurance:
                metersStat_Endurance.transform.parent.gameObject.SetActive(true);
                lapDisplay.transform.parent.gameObject.SetActive(false);
                placeDisplay.transform.gameObject.SetActive(false);
                break;
            case GameModeController.GameMode.Domination:
                playerFirst_Domination.transform.parent.gameObject.SetActive(true);
                oponentFirst_Domination.transform.parent.gameObject.SetActive(true);
                timeDisplay.transform.parent.gameObject.SetActive(false);
                lapDisplay.transform.parent.gameObject.SetActive(false);
                break;
            case GameModeController.GameMode.BestSpeed:
                passSpeed_BestSpeed.transform.parent.gameObject.SetActive(true);
                placeDisplay.transform.gameObject.SetActive(false);
                break;
            case GameModeController.GameMode.BestTime:
                lapDisplay.transform.parent.gameObject.SetActive(false);
                break;
            case GameModeController.GameMode.Survival:
                timeDisplay.transform.parent.gameObject.SetActive(true);
                break;
            case GameModeController.GameMode.Findings:
                collected_Findings.transform.parent.gameObject.SetActive(true);
                placeDisplay.transform.gameObject.SetActive(false);
                break;
          case GameModeController.GameMode.KingOfTheHill:
                points_Koth.SetActive(true);
                timeDisplay.transform.parent.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// The counter is compared before it is incremented. Calls made with counts 0 to 5 toggle the
    /// labels six times, which returns them to their starting state. The seventh call forces them
    /// visible and stops rescheduling.
    /// </summary>
    public void BlinkTutorial()
    {
        if(tutorialBlinkedTimes++ < 6)
        { 
        tutorialLabels.SetActive(!tutorialLabels.activeSelf);
        this.Invoke(() => BlinkTutorial(), 1f);
        }else
        {
            tutorialLabels.SetActive(true);
        }
    }


    public void PlayCountdown()
	{
        countdown.Play();

	}

    /// <summary>
    /// Position appears only when the race data holds more than one car, so a single-car race never
    /// shows it.
    /// </summary>
    public void SetForRaceStarted()
    {
        resetAvailable = true;

        //don't show position when playing against train
        if(Global.raceData.carInfos.Length > 1)
        {
            this.Invoke(() => ShowPosition(),0);
        }
    }

    private void ShowPosition()
    {
        //position not shown in desert track
        if(Global.raceData.trackInfo.track != TrackInfo.Track.Desert)
        { 
            placeDisplay.gameObject.SetActive(true);
        }
    }

	public void SetForPlayerFinished()
	{
        ShowRaceFinishedText();
        placeDisplay.gameObject.SetActive(false);
        timeDisplay.gameObject.SetActive(false);
	}



    /// <summary>
    /// Zeroes the alpha of every child renderer and of the text first, so the tweens start from
    /// invisible. The text fades in over 0.5 s, and the other renderers fade in over 0.5 s after a
    /// 0.5 s delay. At 1 s the result overlay replaces the text.
    /// </summary>
    private void ShowRaceFinishedText()
    {
        raceFinished.SetActive(true);
        raceFinishedText.SetActive(true);

        //set all renderers to transparent
        Renderer[] renderers = raceFinished.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].material.color = new Color(
                renderers[i].material.color.r,
                renderers[i].material.color.g,
                renderers[i].material.color.b,0);
        }
        //race finished text
        raceFinishedText.renderer.material.color = new Color(
         raceFinishedText.renderer.material.color.r,
         raceFinishedText.renderer.material.color.g,
         raceFinishedText.renderer.material.color.b, 0);

        iTween.FadeTo(raceFinishedText, iTween.Hash("alpha", 1f, "time", .5f));

        //fade in renderers
        for (int i = 0; i < renderers.Length; i++)
        {
            if (renderers[i].gameObject.tag.Equals("Overlay"))
            {
                // Renderers tagged Overlay stop at 191/255, about 75% opacity, which leaves them
                // see-through.
                iTween.FadeTo(renderers[i].gameObject, iTween.Hash("alpha", 191f / 255f, "time", .5f, "delay", .5f));
            }
            else
            {
                iTween.FadeTo(renderers[i].gameObject, iTween.Hash("alpha", 1f, "time", .5, "delay", .5f));
            }
        }

        // Invoked by name, so renaming ShowResultOverlay silently breaks this call.
        Invoke("ShowResultOverlay", 1f);
    }

    private void HideRaceFinishedText()
    {
        iTween.FadeTo(raceFinishedText, iTween.Hash("alpha", 0f, "time", .25f));
    }

    private void ShowResultOverlay()
    {
        HideRaceFinishedText();

        raceFinishedOverlay.Toggle(true);
    }

    /// <summary>
    /// Ignored while the loader is showing or before the race has started, so the game cannot be
    /// frozen in those states.
    /// </summary>
    private void MenuAction()
    {
        if (Loader.instance.gameObject.activeSelf)
        {
            return;
        }

        if (!GameController.instance.raceStarted)
        {
            return;
        }

        prevTimeScale = Time.timeScale;
        Time.timeScale = 0;

        exitOverlay.SetActive(true);
    }

    private void CancelExitAction()
    {
        // Resumes at 1.5 regardless of prevTimeScale.
        Time.timeScale = 1.5f;

        RestartSound();

        exitOverlay.SetActive(false);
    }

    private void ConfirmExitAction()
    {
        Time.timeScale = 1.5f;

        RestartSound();

        GameModeController.instance.StopGameModeEvents();
        control.QuitToMain();
    }

    /// <summary>
    /// In the tutorial, race again does not restart; it goes to the main menu behind the loading
    /// overlay with the post-trial race hint enabled.
    /// </summary>
    private void RaceAgainAction()
    {
        if (!isTutorial)
        {
            GameModeController.instance.StopGameModeEvents();
            control.RestartGame();
        }
        else
        {
            LoadingOverlay.instance.FadeInInstance();
            LoadingOverlay.instance.EnablePostTrialRaceHint();
            control.QuitToMain();
        }
    }

    /// <summary>
    /// Each listed button is flipped on its own, so the buttons stay in step with the settings
    /// panel only if their states matched it before the first toggle.
    /// </summary>
    private void SettingsAction()
    {
        control.ToggleSettings();
        foreach (GameObject buttonToHide in buttonsToHideWithSettings)
        {
            buttonToHide.SetActive(!buttonToHide.activeSelf);
        }
    }

    private void AuxCamAction()
    {
        control.ToggleAuxCam();
    }

    private void StopRecordingAction()
    {
    }

    /// <summary>
    /// Gated by resetAvailable: a reset closes the gate and MakeResetAvailable reopens it one
    /// second later, so presses in between do nothing.
    /// </summary>
    private void ResetCarAction()
    {
        if (resetAvailable)
        {
            control.ResetPlayerCar(0);
            resetAvailable = false;
            this.Invoke(() => MakeResetAvailable(), 1f);
        }
    }

    private void MakeResetAvailable()
    {
        resetAvailable = true;
    }

    private void BackToMenuAction()
    {
        control.QuitToMain();
    }

    private void HelpAction()
    {
        ingameHelp.SetActive(!ingameHelp.activeSelf);
    }

    /// <summary>
    /// Registering only while enabled means the back button reaches EscapeButtonAction only when
    /// this UI is active.
    /// </summary>
    private void OnEnable()
    {
        EscapeButtonHandler.Register(this);
    }

    private void OnDisable()
    {
        EscapeButtonHandler.Deregister(this);
    }

    /// <summary>
    /// Closes the pause menu and resumes time if it is open; otherwise it does nothing.
    /// </summary>
    public void CheckPauseMenuStatus()
    {
        if (exitOverlay.activeSelf)
        {
            CancelExitAction();
        }
    }

    /// <summary>
    /// Back-button priority: with results showing it returns to the main menu, and with the pause
    /// menu open it resumes. Otherwise it tries to pause, under the same loader and race-started
    /// checks as MenuAction.
    /// </summary>
    public void EscapeButtonAction()
    {
        if(raceFinishedOverlay.gameObject.activeSelf)
        {
            Time.timeScale = 1.5f;

            RestartSound();
            BackToMenuAction();
        }else
        if (exitOverlay.activeSelf)
        {
            Time.timeScale = 1.5f;

            RestartSound();

            CancelExitAction();
        }
        else
        {
            if (Loader.instance.gameObject.activeSelf)
            {
                return;
            }

            if (!GameController.instance.raceStarted)
            {
                return;
            }

            prevTimeScale = Time.timeScale;
            Time.timeScale = 0;

            MenuAction();
        }
    }

    private void RestartSound()
    {
    }

    public void ResetForDuel()
    {
        raceFinishedOverlay.ResetForDuel();
    }


    /// <summary>
    /// Loads the scene named Main through the legacy LoadLevel call. Every rating path ends here,
    /// the low rating only after its thank-you button.
    /// </summary>
    private void LoadMain()
    {
        Application.LoadLevel("Main");
    }
    

    /// <summary>
    /// A low rating keeps the player in the window and swaps the rating buttons for a thank-you
    /// button, whose handler RaterThanks then loads Main.
    /// </summary>
    public void Rate13()
    {

        StandardRater.Instance.LowAction();
        raterThankButton.SetActive(true);
        raterButtons.SetActive(false);
        raterText.text = "Thanks for your feedback";

    }

    public void Rate45()
    {
        StandardRater.Instance.HighAction();
        LoadMain();
    }

    public void RateLater()
    {
        StandardRater.Instance.NoAction();
        LoadMain();
    }

    public void RaterThanks()
    {
        LoadMain();
    }
}
