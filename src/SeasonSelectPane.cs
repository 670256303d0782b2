/*
 * Animates the season-selection pane on and off screen and coordinates hand-offs with
 * StageSelectPane. A static instance and static flags (backFromGame, wasTutorial, instantFade,
 * moveTime) carry state between this pane, other panes and scene loads. Start parks the overlay
 * and the boxes off screen, then brings them back with FadeIn and SlideIn, instantly when
 * returning from a game. Each transition turns TouchLock on at its start and schedules an Invoke'd
 * callback to turn it off once the tweens are done. SlideOut moves everything 3600 units left and
 * can chain StageSelectPane.SlideIn; SlideFromBack rebuilds the positions for the selected season
 * and slides them back in.
 */
using UnityEngine;

public class SeasonSelectPane : MonoBehaviour 
{
    public static SeasonSelectPane instance = null;

    /// <summary>
    /// One-based; int.MaxValue, set in Awake, means nothing has been chosen yet, and SlideFromBack
    /// replaces it with 1.
    /// </summary>
    public int selectedSeasonNum;

    public GameObject[] seasonBoxes = null;

    public GameObject movingOverlay = null;

    public ItemShine initItemShine = null;

    public GameObject upBarSeasons = null;
    /// <summary>
    /// Captured once in SetInitPos; SlideIn tweens the overlay back to this position.
    /// </summary>
    private Vector3 movingOverlayInitPos = Vector3.zero;
    private Vector3 seasonBoxesInitPos = Vector3.zero;

    public GameObject flag = null;
    public GameObject gameUpBar = null;
    public GameObject seasonsBarBG = null;
    /// <summary>
    /// Set in Start when returning from a game; SlideNext passes it to StageSelectPane.SlideIn,
    /// whose instant branch resets it to false.
    /// </summary>
    public static bool instantFade = false;

    public PaneSwipeNew swipeControl = null;
    public static int prevSelectedSeasonNum = int.MaxValue;

    /// <summary>
    /// Shared tween duration in seconds; StageSelectPane uses it too, and several Invoke delays are
    /// tuned to this default.
    /// </summary>
    public static float moveTime = 0.5f;

    /// <summary>
    /// Read and cleared in Start, so only the first Start after a game takes the instant path.
    /// </summary>
    public static bool backFromGame = false;
    public static bool wasTutorial = false;

    public static int selSeNum;

    public GameObject backButton = null;

	void Awake () 
    {
        SeasonSelectPane.instance = this;

        this.selectedSeasonNum = int.MaxValue;
	}

    // Use this for initialization
    void Start()
    {
        // Touch stays locked from here until SlideIn's scheduled UnlockWithShine runs; on the
        // loader branch that skips the slide-in, it stays locked.
        this.backButton.SetActive(false);

        TouchLock.instance.ToggleLock(true);

        // Must run before SlideIn: the instant branch of SlideIn subtracts 950 from the box
        // positions, which relies on the 950 offset added here.
        this.SetInitPos();

        if (SeasonSelectPane.backFromGame == true && wasTutorial == false)
        {
            instantFade = true;

            SeasonSelectPane.instance.FadeIn();
            SeasonSelectPane.instance.SlideIn(instantFade);

            // The first season box is selected at once, with the instant flag passed to its
            // SelectMode.
            this.seasonBoxes[0].GetComponent<SelectMode>().Select(instantFade);

            SeasonSelectPane.backFromGame = false;
        }
        else
        {
            // When a loader exists and has not finished loading, nothing is animated here and the
            // pane stays parked off screen.
            if (Loader.instance == null || Loader.instance.loaderLoaded == true)
            {
                SeasonSelectPane.instance.FadeIn();
                SeasonSelectPane.instance.SlideIn(false);
            }            
        }

        // Cleared after use, so the next return from a game can take the instant path again.
        if (wasTutorial == true)
        {
            wasTutorial = false;
        }

        if (Loader.instance != null)
        {
            // Whenever a loader exists, its box collider is turned off, on both paths above.
            Loader.instance.boxCollider.enabled = false;
        }
    }

    private void SetInitPos()
    {
        this.movingOverlayInitPos = this.movingOverlay.transform.localPosition;
        // The overlay is parked at local x = 850, keeping its y and z.
        this.movingOverlay.transform.localPosition = new Vector3(850.0f, this.movingOverlay.transform.localPosition.y, this.movingOverlay.transform.localPosition.z);

        this.seasonBoxesInitPos = this.seasonBoxes[0].transform.localPosition;

        for (int i = 0; i < this.seasonBoxes.Length; ++i)
        {
            // Each box moves 950 units right, e.g. x = 200 becomes 1150, which SlideIn later
            // undoes.
            this.seasonBoxes[i].transform.localPosition = new Vector3(this.seasonBoxes[i].transform.localPosition.x + 950.0f,
                this.seasonBoxes[i].transform.localPosition.y, this.seasonBoxes[i].transform.localPosition.z);
        }
    }
	
	public void FadeIn()
    {
        Renderer[] upBarSeasonsRenderers = this.upBarSeasons.GetComponentsInChildren<Renderer>();
        Renderer[] gameUpBarRenderers = this.gameUpBar.GetComponentsInChildren<Renderer>();

        // The flag is forced to transparent white, while seasonsBarBG keeps its RGB and only loses
        // alpha.
        this.flag.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        this.seasonsBarBG.renderer.material.color = new Color(this.seasonsBarBG.renderer.material.color.r,
            this.seasonsBarBG.renderer.material.color.g, this.seasonsBarBG.renderer.material.color.b, 0.0f);

        for (int i = 0; i < upBarSeasonsRenderers.Length; ++i)
        {
            // Child renderers of both bars also lose their tint: each becomes white with alpha 0
            // before fading in.
            upBarSeasonsRenderers[i].material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        }

        for (int i = 0; i < gameUpBarRenderers.Length; ++i)
        {
            gameUpBarRenderers[i].material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        }

        // All fades reach alpha 1 over moveTime, which matches the slide duration.
        iTween.FadeTo(this.flag, iTween.Hash( "alpha", 1.0f, "time", SeasonSelectPane.moveTime));
        iTween.FadeTo(this.seasonsBarBG, iTween.Hash("alpha", 1.0f, "time", SeasonSelectPane.moveTime));

        for (int i = 0; i < upBarSeasonsRenderers.Length; ++i)
        {
            iTween.FadeTo(upBarSeasonsRenderers[i].gameObject, iTween.Hash("alpha", 1.0f, "time", SeasonSelectPane.moveTime));
        }

        for (int i = 0; i < gameUpBarRenderers.Length; ++i)
        {
            iTween.FadeTo(gameUpBarRenderers[i].gameObject, iTween.Hash("alpha", 1.0f, "time", SeasonSelectPane.moveTime));
        }
    }

    public void SlideIn(bool instant)
    {
        this.AdColonySlideIn();

        this.backButton.SetActive(false);

        // Instant mode uses zero-length tweens, so the same code serves both paths.
        float time = SeasonSelectPane.moveTime;

        if (instant == true)
        {
            time = 0.0f;
        }

        iTween.MoveTo(this.movingOverlay,
            iTween.Hash("position", this.movingOverlayInitPos, 
            "time", time, "isLocal", true, "easetype", iTween.EaseType.easeOutCubic));

        if (instant == true)
        {
            for (int i = 0; i < this.seasonBoxes.Length; ++i)
            {
                // On an instant return the boxes jump back by the 950 that SetInitPos added.
                this.seasonBoxes[i].transform.localPosition = new Vector3(this.seasonBoxes[i].transform.localPosition.x - 950.0f,
                    this.seasonBoxes[i].transform.localPosition.y, this.seasonBoxes[i].transform.localPosition.z);
            }
        }
        else
        {
            for (int i = 0; i < this.seasonBoxes.Length; ++i)
            {
                // Boxes start 0.05 s apart, box i after 0.05 * i; with four boxes the last one
                // starts at 0.15 s and ends at 0.65 s.
                iTween.MoveTo(this.seasonBoxes[i],
                    iTween.Hash("position", new Vector3(this.seasonBoxes[i].transform.localPosition.x - 950.0f,
                    this.seasonBoxes[i].transform.localPosition.y, this.seasonBoxes[i].transform.localPosition.z),
                    "delay", 0.05f * i, "time", time, "isLocal", true, "easetype", iTween.EaseType.easeOutCubic));
            }
        }

        if (instant == true)
        {
            // Touch is released and the shine starts after 0.5 s, or with no delay when instant.
            this.Invoke("UnlockWithShine", 0.0f);
        }
        else
        {
            this.Invoke("UnlockWithShine", 0.5f);
        }
    }

    /// <summary>
    /// Instant video ads are allowed on every slide-in except during a trial race.
    /// </summary>
    public void AdColonySlideIn()
    {
        if (MenuController.isTrialRace == true)
        {
            AdColonyInstantVideo.instance.SetCanShow(false);
        }
        else
        {
            AdColonyInstantVideo.instance.SetCanShow(true);
        }
    }

    public void SlideOut(bool slideNext, bool instant)
    {
        float time = SeasonSelectPane.moveTime;

        if (instant == true)
        {
            time = 0.0f;
        }

        // Input stays locked until UnlockWithDeactive runs.
        TouchLock.instance.ToggleLock(true);

        if (slideNext == true)
        {
            // Stage select is prepared before the slide starts, so it is ready when SlideNext
            // fires.
            MenuController.instance.PrepareStageSelectToSlide();
        }

        // Targets are relative to the current positions, so every part ends 3600 units left of
        // where it was.
        iTween.MoveTo(this.movingOverlay,
            iTween.Hash("position", new Vector3(this.movingOverlay.transform.localPosition.x - 3600.0f,
            this.movingOverlay.transform.localPosition.y, this.movingOverlay.transform.localPosition.z),
            "time", time, "isLocal", true, "easetype", iTween.EaseType.easeInCubic));

        iTween.MoveTo(this.upBarSeasons,
            iTween.Hash("position", new Vector3(this.upBarSeasons.transform.localPosition.x - 3600.0f,
                this.upBarSeasons.transform.localPosition.y, this.upBarSeasons.transform.localPosition.z),
                "time", time, "delay", 0.05f, "isLocal", true, "easetype", iTween.EaseType.easeInCubic));

		for (int i = 0; i < this.seasonBoxes.Length; ++i)
		{
			iTween.MoveTo(this.seasonBoxes[i],
			    iTween.Hash("position", new Vector3(this.seasonBoxes[i].transform.localPosition.x - 3600.0f,
			        this.seasonBoxes[i].transform.localPosition.y, this.seasonBoxes[i].transform.localPosition.z),
			        "delay", 0.05f * i, "time", time, "isLocal", true, "easetype", iTween.EaseType.easeInCubic));
		}

        if (instant == false)
        {
            // After 1.0 s the pane is deactivated, the back button is shown and touch is released;
            // when instant, this happens with no delay.
            this.Invoke("UnlockWithDeactive", 1.0f);
        }
        else
        {
            this.Invoke("UnlockWithDeactive", 0.0f);
        }

        if (slideNext == true)
        {
            if (instant == false)
            {
                // Stage select starts sliding in at 0.5 s, before this pane is deactivated, while
                // the staggered boxes may still be moving.
                this.Invoke("SlideNext", 0.5f);
            }
            else
            {
                this.Invoke("SlideNext", 0.0f);
            }
        }
    }

    /// <summary>
    /// Reverse of SlideOut: it hides the later panes, places the overlay, bar and boxes 3600 units
    /// left of their on-screen spots for the selected season, then tweens them 3600 units right.
    /// </summary>
    public void SlideFromBack()
    {
        this.backButton.SetActive(false);

        if (StageSelectPane.instance != null)
        {
            if (StageSelectPane.instance.gameObject.activeSelf == true)
            {
                StageSelectPane.instance.gameObject.SetActive(false);
            }
        }

        if (CarSelectPaneNew.instance != null)
        {
            if (CarSelectPaneNew.instance.gameObject.activeSelf == true)
            {
                CarSelectPaneNew.instance.gameObject.SetActive(false);
            }
        }

        TouchLock.instance.ToggleLock(true);
                
        if (this.selectedSeasonNum == int.MaxValue)
        {
            this.selectedSeasonNum = 1;
        }

        // The swipe control indexes seasons with non-positive numbers: season 3 gives -2.
        int seasons = -(this.selectedSeasonNum - 1);

        this.swipeControl.SetAtNumberInstant(seasons);
        // The overlay shifts by movingOverlayDistance per season; for season 1 it sits at
        // -3933.356 and ends at -333.356 after the +3600 tween.
        this.movingOverlay.transform.localPosition = new Vector3(-3933.356f + (this.selectedSeasonNum - 1) * swipeControl.movingOverlayDistance,
            this.movingOverlay.transform.localPosition.y, this.movingOverlay.transform.localPosition.z);
        this.upBarSeasons.transform.localPosition = new Vector3(-3488.639f, this.upBarSeasons.transform.localPosition.y,
            this.upBarSeasons.transform.localPosition.z);

        for(int i = 0; i < this.seasonBoxes.Length; ++i)
        {
            // Box i starts at -3600 + (i - (season - 1)) * xPosVal, so the selected box starts at
            // -3600 and ends at 0; e.g. for season 3, box 4 starts at -3600 + 2 * xPosVal.
            this.seasonBoxes[i].transform.localPosition = new Vector3(-3600.0f + i * this.swipeControl.xPosVal - (this.selectedSeasonNum - 1) * this.swipeControl.xPosVal, 
                this.seasonBoxes[i].transform.localPosition.y, this.seasonBoxes[i].transform.localPosition.z);
        }

        iTween.MoveTo(this.movingOverlay,
            iTween.Hash("position", new Vector3(this.movingOverlay.transform.localPosition.x + 3600.0f,
            this.movingOverlay.transform.localPosition.y, this.movingOverlay.transform.localPosition.z),
            "time", SeasonSelectPane.moveTime, "isLocal", true, "easetype", iTween.EaseType.easeInCubic));

        iTween.MoveTo(this.upBarSeasons,
            iTween.Hash("position", new Vector3(this.upBarSeasons.transform.localPosition.x + 3600.0f,
                this.upBarSeasons.transform.localPosition.y, this.upBarSeasons.transform.localPosition.z),
                "time", SeasonSelectPane.moveTime, "delay", 0.05f, "isLocal", true, "easetype", iTween.EaseType.easeInCubic));

        // The loop runs from the last box, so that box has delay 0 and box 0 starts last,
        // mirroring SlideOut's stagger.
        for (int i = this.seasonBoxes.Length - 1; i >= 0; --i)
        {
            iTween.MoveTo(this.seasonBoxes[i],
                iTween.Hash("position", new Vector3(this.seasonBoxes[i].transform.localPosition.x + 3600.0f,
                    this.seasonBoxes[i].transform.localPosition.y, this.seasonBoxes[i].transform.localPosition.z),
                    "delay", 0.05f * (seasonBoxes.Length - 1 - i), "time", SeasonSelectPane.moveTime, "isLocal", true, "easetype", iTween.EaseType.easeInCubic));
        }

        // Touch is released after 1.0 s; unlike SlideOut, the pane stays active.
        this.Invoke("Unlock", 1.0f);
    }

    /// <summary>
    /// Scheduled by SlideIn: it ends the slide-in by freeing touch and starting the initial shine.
    /// </summary>
    private void UnlockWithShine()
    {
        TouchLock.instance.ToggleLock(false);
        this.initItemShine.StartShining();
    }

    private void SlideNext()
    {
        StageSelectPane.instance.SlideIn(SeasonSelectPane.instantFade);
    }

    /// <summary>
    /// Ends SlideOut: the back button appears only once the pane is hidden.
    /// </summary>
    private void UnlockWithDeactive()
    {
        this.gameObject.SetActive(false);

        this.backButton.SetActive(true);

        TouchLock.instance.ToggleLock(false);
    }

    private void Unlock()
    {
        TouchLock.instance.ToggleLock(false);
    }
}
