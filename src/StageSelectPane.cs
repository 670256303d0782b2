/*
 * Shows the track choices for the season picked in SeasonSelectPane and turns the chosen track
 * into race settings. Init reads the season number, swaps the background sprites and the car class
 * label, then resets the tier locks, the swipe control and the stage cups. SlideIn, SlideOut and
 * SlideFromBack move three parts (the swipe overlay, upBarStages and stageBoxes) between positions
 * captured in Awake and fixed off-screen x values. These methods schedule overlay, touch-lock and
 * deactivation callbacks with Invoke. StageSelect records the picked TrackSelectInfo;
 * AfterCarSelectSetup then builds Global.raceData.trackInfo and lets CheckAdditionalParams choose
 * the game mode and the car count.
 */
using System;
using UnityEngine;

public class StageSelectPane : MonoBehaviour 
{
    public static StageSelectPane instance = null;

    /// <summary>
    /// One sprite array per season; Init picks one by the season number.
    /// </summary>
    public Sprite[] season01sprites = null;
    public Sprite[] season02sprites = null;
    public Sprite[] season03sprites = null;
    public Sprite[] season04sprites = null;
    public Sprite[] season05sprites = null;
    /// <summary>
    /// Init fills every entry except the last from the chosen season's array.
    /// </summary>
    public SpriteRenderer[] backgroundSprites = null;

    /// <summary>
    /// Copied from SeasonSelectPane in Init and not changed anywhere else here.
    /// </summary>
    private int selectedSeasonNum;

    public TextMesh carClassLabel = null;
    public TextMesh tierNameLabel = null;

    public TrackSelectInfo[] tracks = null;

    /// <summary>
    /// Index into tracks used by StageSelect; it must be in range when that runs.
    /// </summary>
    public int selectedTrackNum = 0;
    public TrackSelectInfo selectedTrackInfo = null;

    public PaneSwipeNew paneSwipe = null;
    public GameObject upBarStages = null;

    public GameObject stageBoxes = null;
    public GameObject overlays = null;

    /// <summary>
    /// On-screen positions captured in Awake, which SlideIn returns the parts to; SlideOut
    /// recaptures the overlay's position.
    /// </summary>
    private Vector3 movingOverlayInitPos = Vector3.zero;
    private Vector3 upBarStagesInitPos = Vector3.zero;
    private Vector3 stageBoxesInitPos = Vector3.zero;

    public TierLock[] tierLocks = null;
    public StageCup[] stageCups = null;

    /// <summary>
    /// Tier to restore on an instant SlideIn; it is passed negated to the swipe control, e.g. 2
    /// gives -2.
    /// </summary>
    public static int prevSelectedTierNum;

    public GameObject movingOverlay = null;

    void Awake()
    {
        StageSelectPane.instance = this;

        // Captured before MoveOutsideScreen or any slide changes these positions.
        this.movingOverlayInitPos = this.paneSwipe.movingOverlay.transform.localPosition;
        this.upBarStagesInitPos = upBarStages.transform.localPosition;
        this.stageBoxesInitPos = stageBoxes.transform.localPosition;
    }

    public void Init()
    {
        this.selectedSeasonNum = SeasonSelectPane.instance.selectedSeasonNum;

        Sprite[] sprites;
        // Case 1 and default share one branch, so any number outside 2–5, including
        // SeasonSelectPane's int.MaxValue, shows season 1.
        switch (this.selectedSeasonNum)
        {
            case 1:                
            default:
                sprites = this.season01sprites;
                this.carClassLabel.text = "Casual Fast";
                break;
            case 2:
                sprites = this.season02sprites;
                this.carClassLabel.text = "Fast & Furious";
                break;
            case 3:
                sprites = this.season03sprites;
                this.carClassLabel.text = "Muscle Classic";
                break;
            case 4:
                sprites = this.season04sprites;
                this.carClassLabel.text = "GT";
                break;
            case 5:
                sprites = this.season05sprites;
                this.carClassLabel.text = "Le Mans";
                break;
        }

        this.tierNameLabel.text = "Tier 1";

        // Stops one short of the end: the last background sprite keeps its current sprite, and the
        // chosen array needs at least Length - 1 entries.
        for (int i = 0; i < this.backgroundSprites.Length - 1; ++i)
        {
            this.backgroundSprites[i].sprite = sprites[i];
        }

        // Tier locks are checked before ResetPane reinitialises the swipe and resets the tier
        // label.
        this.CheckTierLocks();

        this.ResetPane();

        this.InitStageCups(this.selectedSeasonNum);
    }

    private void InitStageCups(int selectedSeasonNum)
    {
        for (int i = 0; i < this.stageCups.Length; ++i)
        {
            this.stageCups[i].Init(selectedSeasonNum);
        }
    }

    public void CheckTierLocks()
    {
        for (int i = 0; i < this.tierLocks.Length; ++i)
        {
            this.tierLocks[i].Init();
        }
    }

    public void MoveOutsideScreen()
    {
        // Parks the three parts to the right (x = 1240, 1500 and 1400), keeping y and z; SlideIn
        // brings them back, and the overlays stay hidden until EnableOverlays.
        this.paneSwipe.movingOverlay.transform.localPosition = new Vector3(1240.0f,
            paneSwipe.movingOverlay.transform.localPosition.y, paneSwipe.movingOverlay.transform.localPosition.z);
        this.upBarStages.transform.localPosition = new Vector3(1500.0f, 
            upBarStages.transform.localPosition.y, upBarStages.transform.localPosition.z);
        this.stageBoxes.transform.localPosition = new Vector3(1400.0f,
            stageBoxes.transform.localPosition.y, stageBoxes.transform.localPosition.z);

        this.overlays.SetActive(false);
    }

    public void SlideIn(bool instant)
    {
        float time = SeasonSelectPane.moveTime;

        if (instant == true)
        {
            time = 0.0f;
        }

        if (instant == true)
        {
            this.paneSwipe.movingOverlay.transform.localPosition = this.movingOverlayInitPos;
            this.upBarStages.transform.localPosition = this.upBarStagesInitPos;
            this.stageBoxes.transform.localPosition = this.stageBoxesInitPos;
        }
        else
        {                        
            Vector3 newPos = new Vector3(this.movingOverlayInitPos.x, this.movingOverlayInitPos.y, this.movingOverlayInitPos.z);
            // When the swipe is at position 0, the overlay targets movingOverlayOffset on x
            // instead of its stored x.
            if (this.paneSwipe.actualPosition == 0)
            {                                
                newPos = new Vector3(this.paneSwipe.movingOverlayOffset, this.movingOverlayInitPos.y, this.movingOverlayInitPos.z);
            }
            iTween.MoveTo(this.paneSwipe.movingOverlay,
                iTween.Hash("position", newPos,
                "time", time, "isLocal", true, "easetype", iTween.EaseType.easeOutCubic));
            iTween.MoveTo(this.upBarStages,
                iTween.Hash("position", this.upBarStagesInitPos,
                "time", time, "isLocal", true, "easetype", iTween.EaseType.easeOutCubic));
            // Stage boxes start 0.15 s after the overlay and the bar.
            iTween.MoveTo(this.stageBoxes,
                iTween.Hash("position", this.stageBoxesInitPos, "delay", 0.15f,
                "time", time, "isLocal", true, "easetype", iTween.EaseType.easeOutCubic));
        }

        if (instant == true)
        {
            this.Invoke("EnableOverlays", 0.0f);

            // Instant return from a game: the flag set by SeasonSelectPane.Start is used up here,
            // the swipe jumps to the last tier, and after StopBackEvents the back event is wired
            // to BackFromStageSelect.
            SeasonSelectPane.instantFade = false;
            this.paneSwipe.SetAtNumberInstant(-StageSelectPane.prevSelectedTierNum);
            this.paneSwipe.OnMouseUp();
            MenuController.instance.StopBackEvents();
            MenuController.backEvent += MenuController.instance.BackFromStageSelect;
        }
        else
        {
            // Overlays appear 0.2 s after moveTime; with the default 0.5 that is 0.7 s, after the
            // stage boxes finish at 0.65 s.
            this.Invoke("EnableOverlays", SeasonSelectPane.moveTime + 0.2f);
        }
    }

    public void SlideFromBack()
    {
        // Overlays hide at once; the boxes leave to the right at x = 3500 after 0.15 s, and the
        // overlay and bar follow after 0.45 s.
        this.overlays.SetActive(false);

        iTween.MoveTo(this.paneSwipe.movingOverlay,
            iTween.Hash("position", new Vector3(1240.0f,
            this.paneSwipe.movingOverlay.transform.localPosition.y, 
            this.paneSwipe.movingOverlay.transform.localPosition.z),
            "time", SeasonSelectPane.moveTime, "delay", 0.45f, "isLocal", true, "easetype", iTween.EaseType.easeOutCubic));
        iTween.MoveTo(this.upBarStages,
            iTween.Hash("position", new Vector3(1500.0f, 
                this.upBarStages.transform.localPosition.y, this.upBarStages.transform.localPosition.z),
                "time", SeasonSelectPane.moveTime, "delay", 0.45f, "isLocal", true, "easetype", iTween.EaseType.easeOutCubic));
        iTween.MoveTo(this.stageBoxes,
            iTween.Hash("position", new Vector3(3500.0f,
                this.stageBoxes.transform.localPosition.y,
                this.stageBoxes.transform.localPosition.z),
                "time", SeasonSelectPane.moveTime, "delay", 0.15f, "isLocal", true, "easetype", iTween.EaseType.easeOutCubic));

        // 0.95 s is the 0.45 s delay plus the default 0.5 s moveTime, so the pane is disabled as
        // the last tween ends; TouchLock is not changed here.
        this.Invoke("DisablePane", 0.95f);
    }

    public void SlideOut(bool slideNext)
    {
        TouchLock.instance.ToggleLock(true);

        // Recorded so that later SlideIn calls return the overlay to where it was left rather than
        // to its Awake position.
        this.movingOverlayInitPos = this.movingOverlay.transform.localPosition;

        if (slideNext == true)
        {
            MenuController.instance.PrepareCarSelectToSlide();
        }

        this.overlays.SetActive(false);

        // The parts exit left to mirrored x values (-1240, -1500 and -3800), all at once with no
        // delays.
        iTween.MoveTo(this.paneSwipe.movingOverlay,
            iTween.Hash("position", new Vector3(-1240.0f, this.paneSwipe.movingOverlay.transform.localPosition.y, 
            this.paneSwipe.movingOverlay.transform.localPosition.z),
            "time", SeasonSelectPane.moveTime, "delay", 0.0f, "isLocal", true, "easetype", iTween.EaseType.easeInCubic));
        iTween.MoveTo(this.upBarStages,
            iTween.Hash("position", new Vector3(-1500.0f, this.upBarStages.transform.localPosition.y, 
            this.upBarStages.transform.localPosition.z),
            "time", SeasonSelectPane.moveTime, "delay", 0.0f, "isLocal", true, "easetype", iTween.EaseType.easeInCubic));
        iTween.MoveTo(this.stageBoxes,
            iTween.Hash("position", new Vector3(-3800.0f, this.stageBoxes.transform.localPosition.y,
            this.stageBoxes.transform.localPosition.z),
            "time", SeasonSelectPane.moveTime, "delay", 0.0f, "isLocal", true, "easetype", iTween.EaseType.easeInCubic));

        // Deactivation and touch release come at 0.5 s; SlideNext fires at 0.45 s, just before, so
        // car select starts while this pane is still visible.
        this.Invoke("UnlockWithDeactive", 0.5f);

        if (slideNext == true)
        {
            this.Invoke("SlideNext", 0.45f);
        }
    }

    /// <summary>
    /// Ends SlideOut by hiding the pane and releasing touch.
    /// </summary>
    private void UnlockWithDeactive()
    {
        this.gameObject.SetActive(false);
        TouchLock.instance.ToggleLock(false);
    }

    private void SlideNext()
    {
        CarSelectPaneNew.instance.SlideIn();
    }

    private void DisablePane()
    {
        this.gameObject.SetActive(false);
    }

    private void EnableOverlays()
    {
        this.overlays.SetActive(true);
    }

    public void ResetPane()
    {
        // Reinitialises the swipe control and shows the first tier's name, as Init does.
        this.paneSwipe.Init();

        this.tierNameLabel.text = "Tier 1";
    }

    public void StageSelect()
    {
        this.selectedTrackInfo = this.tracks[this.selectedTrackNum];

        // While training races remain, the race is cut to one lap and the opponents are equalised.
        if (PlayerData.trainingRaces > 0)
        {
            Global.raceData.trackInfo.lapOverride = 1;
            Global.raceData.EqualizeOpponents();
        }
    }

    public void AfterCarSelectSetup()
    {
        // A fresh TrackInfo replaces the previous one, built from the chosen track and its reverse
        // flag; additionalParam is copied over and then drives the game-mode choice.
        Global.raceData.trackInfo = new TrackInfo(this.selectedTrackInfo.track, this.selectedTrackInfo.isReverse, true);
        Global.raceData.trackInfo.additionalParam = this.selectedTrackInfo.additionalParam;
        CheckAdditionalParams(Global.raceData.trackInfo.additionalParam);
    }

    /// <summary>
    /// Maps the parameter and track to a game mode and resizes Global.raceData.carInfos with
    /// Array.Resize, which keeps the first entries and gives any new slots the element type's
    /// default. E.g. param 1 on Country gives 2 cars and Duel; param 3 on City gives 1 car and
    /// Findings. A param outside 1–5, or a track with no branch, leaves the mode and cars
    /// unchanged; Canyon has a branch only for param 1, and param 5 only for Country.
    /// </summary>
    public void CheckAdditionalParams(int param)
    {
        switch (param)
        {
            case 1:
                if (Global.raceData.trackInfo.track == TrackInfo.Track.Country)
                {
                    Array.Resize<CarInfo>(ref Global.raceData.carInfos, 2);
                    Global.gameMode = GameModeController.GameMode.Duel;
                }
                else if (Global.raceData.trackInfo.track == TrackInfo.Track.City)
                {
                    Array.Resize<CarInfo>(ref Global.raceData.carInfos, 1);
                    Global.gameMode = GameModeController.GameMode.Endurance;
                }
                else if (Global.raceData.trackInfo.track == TrackInfo.Track.Canyon)
                {
                    Array.Resize<CarInfo>(ref Global.raceData.carInfos, 1);
                    Global.gameMode = GameModeController.GameMode.BestTime;
                }
                break;
            case 2:
                if (Global.raceData.trackInfo.track == TrackInfo.Track.Country)
                {
                    Array.Resize<CarInfo>(ref Global.raceData.carInfos, 2);
                    Global.gameMode = GameModeController.GameMode.Domination;
                }
                else if (Global.raceData.trackInfo.track == TrackInfo.Track.City)
                {
                    Array.Resize<CarInfo>(ref Global.raceData.carInfos, 1);
                    Global.gameMode = GameModeController.GameMode.BestSpeed;
                }
                break;
            case 3:
                if (Global.raceData.trackInfo.track == TrackInfo.Track.Country)
                {
                    Array.Resize<CarInfo>(ref Global.raceData.carInfos, 4);
                    Global.gameMode = GameModeController.GameMode.Survival;
                }
                else if (Global.raceData.trackInfo.track == TrackInfo.Track.City)
                {
                    Array.Resize<CarInfo>(ref Global.raceData.carInfos, 1);
                    Global.gameMode = GameModeController.GameMode.Findings;
                }
                break;
            case 4:
                if (Global.raceData.trackInfo.track == TrackInfo.Track.Country)
                {
                    Array.Resize<CarInfo>(ref Global.raceData.carInfos, 4);
                    Global.gameMode = GameModeController.GameMode.Overtake;
                }
                else if (Global.raceData.trackInfo.track == TrackInfo.Track.City)
                {
                    Array.Resize<CarInfo>(ref Global.raceData.carInfos, 4);
                    Global.gameMode = GameModeController.GameMode.KingOfTheHill;
                }
                break;            
            case 5:
                if (Global.raceData.trackInfo.track == TrackInfo.Track.Country)
                {
                    Array.Resize<CarInfo>(ref Global.raceData.carInfos, 4);
                    Global.gameMode = GameModeController.GameMode.LapRace3x;
                }
                break;
        }
    }
}
