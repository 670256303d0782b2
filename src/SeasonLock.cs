/*
 * Decides whether one season box is locked, and drives its lock visuals and its paid unlock. Start
 * reads the season's cup and gold prices from LocksPriceConfig and then works out the lock state.
 * Enough cups unlock the season outright; otherwise a PlayerPrefs flag keyed by the season number
 * decides, and season 1 is always open. Locked boxes are grayed out and show the lock icon.
 * TryPerformUnlock builds a "Select" label clone; if gold covers the price, Unlock animates the
 * lock away and saves the unlocked flag, and then the gold is deducted.
 */
using UnityEngine;

public class SeasonLock : MonoBehaviour 
{
    /// <summary>
    /// Set by Start and cleared by Unlock; ManageNewStatus reads it, so Start must set it before
    /// that call.
    /// </summary>
    public bool isLocked = false;

    /// <summary>
    /// Both prices are overwritten in Start from LocksPriceConfig, so any Inspector values are
    /// replaced.
    /// </summary>
    public int cupUnlockCount;
    public int goldUnlockCount;

    /// <summary>
    /// One-based: InitLockPrices indexes the price arrays with seasonNum - 1, and the number also
    /// forms the PlayerPrefs keys, e.g. 3 gives "S03_Lock" and "S03_New".
    /// </summary>
    public int seasonNum;

    public GameObject seasonLock = null;

    public TextMesh cupUnlockCountLabel = null;
    public TextMesh goldUnlockCountLabel = null;

    public GameObject upBarCup = null;
    public GameObject upBarLock = null;
    public GameObject upBarNewSign = null;

    public ItemShine[] lockedElements = null;

    public TextMesh selectButtonLabel = null;
    public GameObject selectButtonLockedBG = null;
    public GameObject selectButtonUnlockedBG = null;

    public PaneSwipeNew swipeControl = null;

    /// <summary>
    /// Stops TweenLabelScale from starting a second scale tween; only ResetLabelScale, the tween's
    /// completion callback, clears it.
    /// </summary>
    private bool tweenLabelLock = false;

    /// <summary>
    /// Inactive "Select" label clone made by TryPerformUnlock; Unlock activates and fades it in, so
    /// it must exist before Unlock runs.
    /// </summary>
    private GameObject selectObjectTmp = null;

    private bool autoUnlock = false;

	// Use this for initialization
	void Start () 
    {        
        this.InitIcons();

        // Prices must be loaded before GetLockStatus, which compares Global.cupCount with
        // cupUnlockCount.
        this.InitLockPrices();

        bool isLoc = this.GetLockStatus();        

        // Season 1 is open whatever the cup count or the saved flag.
        if (this.seasonNum == 1)
        {
            isLoc = false;
            this.autoUnlock = false;
        }

        if (isLoc == false)
        {
            // Only seasonLock is null-checked; upBarLock and the other references used below must
            // be assigned.
            if (seasonLock != null)
            {
                seasonLock.SetActive(false);
            }            

            this.upBarLock.SetActive(false);

            this.isLocked = false;
        }
        else
        {
            this.upBarLock.SetActive(true);

            this.isLocked = true;

            this.GrayTextures();
        }

        this.ManageNewStatus();
	}

    /// <summary>
    /// Locks touch input and moves the swipe control to this season's zero-based index, e.g. season
    /// 2 gives 1.
    /// </summary>
    private void AutoUnlock()
    {
        TouchLock.instance.ToggleLock(true);

        this.swipeControl.SetAtNumberCall(this.seasonNum - 1);
    }

    /// <summary>
    /// Puts the box in its locked look: every locked element gets SetColor(1.0f), and the button
    /// reads "Unlock" in gray over the locked background.
    /// </summary>
    private void GrayTextures()
    {
        for (int i = 0; i < this.lockedElements.Length; ++i)
        {
            this.lockedElements[i].SetColor(1.0f);
        }

        this.selectButtonLabel.text = "Unlock";
        this.selectButtonLabel.color = Color.gray;
        this.selectButtonLockedBG.SetActive(true);

        // Alpha is zeroed before hiding so that Unlock's fade to alpha 1 starts from fully
        // transparent.
        this.selectButtonUnlockedBG.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        this.selectButtonUnlockedBG.SetActive(false);
    }

    private void InitLockPrices()
    {
        this.cupUnlockCount = LocksPriceConfig.seasonUnlockCupPrice[seasonNum - 1];
        this.goldUnlockCount = LocksPriceConfig.seasonUnlockGoldPrice[seasonNum - 1];

        if (this.cupUnlockCountLabel != null)
        {
            this.cupUnlockCountLabel.text = this.cupUnlockCount.ToString();
        }

        if (this.goldUnlockCountLabel != null)
        {
            this.goldUnlockCountLabel.text = this.goldUnlockCount.ToString();
        }
    }

    private void InitIcons()
    {
        this.upBarCup.SetActive(false);
    }

    /// <summary>
    /// Shows the new sign only the first time the unlocked season
    /// is displayed.
    /// </summary>
    private void ManageNewStatus()
    {
        if (this.isLocked == true)
        {
            this.upBarNewSign.SetActive(false);
            return;
        }

        // A stored 0, or no key at all, means the sign has not been shown yet, so it stays visible
        // this time.
        int isNew = PlayerPrefs.GetInt("S0" + this.seasonNum + "_New", 0);

        if (isNew == 0)
        {
            // Mark as seen, so that the sign does not appear again.
            PlayerPrefs.SetInt("S0" + this.seasonNum + "_New", 1);
        }
        else
        {
            this.upBarNewSign.SetActive(false);
        }
    }

    private bool GetLockStatus()
    {
        bool isLocked = true;

        // Cups alone unlock the season, and an equal count is enough; the unlocked flag is also
        // saved, so the stored value keeps it open on later checks.
        if (Global.cupCount >= this.cupUnlockCount)
        {
            this.SetLockStatus(1);
            return false;
        }

        // Otherwise the saved flag decides: 0 or a missing key means locked, any other value means
        // unlocked.
        int isLockedInt = PlayerPrefs.GetInt("S0" + this.seasonNum + "_Lock", 0);

        if (isLockedInt == 0)
        {
            isLocked = true;
        }
        else
        {
            isLocked = false;
        }

        return isLocked;
    }

    private void SetLockStatus(int status)
    {
        PlayerPrefs.SetInt("S0" + this.seasonNum + "_Lock", status);
    }

    private void TweenLabelScale()
    {
        if (this.tweenLabelLock == false)
        {
            this.tweenLabelLock = true;
        }
        else
        {
            return;
        }

        // The label grows from 0.75 of its size back to its current scale over 0.5 s as press
        // feedback; ResetLabelScale then forces the scale to one and frees the guard.
        if (this.selectButtonLabel.gameObject.activeInHierarchy == true)
        {
            iTween.ScaleFrom(this.selectButtonLabel.gameObject,
                iTween.Hash("name", "PerformUnlockTween", "scale", new Vector3(0.75f, 0.75f, 0.75f),
                "time", 0.5f, "oncompletetarget", this.gameObject,
                "oncomplete", "ResetLabelScale"));
        }

        
    }

    private void ResetLabelScale()
    {
        this.selectButtonLabel.gameObject.transform.localScale = Vector3.one;

        this.tweenLabelLock = false;
    }

    private bool CanUnlock()
    {
        bool canUnlock = true;

        // Equal gold is enough; only a smaller balance blocks the unlock.
        if (Global.goldCount < this.goldUnlockCount)
        {
            canUnlock = false;
        }

        return canUnlock;
    }

    /// <summary>
    /// Runs the 0.35 s unlock animations and persists the result; it does not take gold, which
    /// TryPerformUnlock does afterwards.
    /// </summary>
    private void Unlock()
    {
        //Slide away lock
        iTween.MoveTo(this.seasonLock,
            iTween.Hash("position", new Vector3(this.seasonLock.transform.localPosition.x,
                305.0f, this.seasonLock.transform.localPosition.z),
                "time", 0.35f, "islocal", true, "easetype", iTween.EaseType.easeInOutCubic));

        //Normalize colors
        for (int i = 0; i < this.lockedElements.Length; ++i)
        {
            this.lockedElements[i].SetColorSmooth();
        }

        //Fade out lock bg and fade in unlocked bg
        iTween.FadeTo(this.selectButtonLockedBG,
            iTween.Hash("alpha", 0.0f, "time", 0.35f));
        // Activated before fading in, because GrayTextures left it hidden at alpha 0.
        this.selectButtonUnlockedBG.SetActive(true);
        iTween.FadeTo(this.selectButtonUnlockedBG,
            iTween.Hash("alpha", 1.0f, "time", 0.35f));

        //Slide up new sign
        this.upBarNewSign.transform.localPosition = new Vector3(this.upBarNewSign.transform.localPosition.x,
            -25.0f, this.upBarNewSign.transform.localPosition.z);
        // The new sign is placed 25 units below and then slides up to its local origin.
        this.upBarNewSign.SetActive(true);
        iTween.MoveTo(this.upBarNewSign,
            iTween.Hash("position", Vector3.zero,
                "time", 0.35f, "islocal", true, "easetype", iTween.EaseType.easeInOutCubic));

        //Slide down lock icon
        iTween.MoveTo(this.upBarLock,
            iTween.Hash("position", new Vector3(this.upBarLock.transform.localPosition.x,
                50.0f, this.upBarLock.transform.localPosition.z),
                "time", 0.35f, "islocal", true, "easetype", iTween.EaseType.easeInOutCubic));

        //Fade out unlock label and fade in select label
        this.selectObjectTmp.SetActive(true);
        iTween.FadeTo(this.selectButtonLabel.gameObject,
            iTween.Hash("alpha", 0.0f, "time", 0.35f));
        iTween.FadeTo(this.selectObjectTmp.gameObject,
            iTween.Hash("alpha", 1.0f, "time", 0.35f));

        // Saving 1 makes GetLockStatus report unlocked on later Starts even when cups fall short.
        this.SetLockStatus(1);

        this.isLocked = false;
    }

    public void TryPerformUnlock()
    {
        // The clone copies the current label, sits beside it under the same parent at the same
        // local position, and stays inactive until Unlock activates it.
        this.selectObjectTmp = GameObject.Instantiate(this.selectButtonLabel.gameObject) as GameObject;
        this.selectObjectTmp.SetActive(false);
        this.selectObjectTmp.transform.parent = this.selectButtonLabel.gameObject.transform.parent;
        this.selectObjectTmp.transform.localPosition = this.selectButtonLabel.transform.localPosition;
        this.selectObjectTmp.GetComponent<TextMesh>().color = Color.white;
        this.selectObjectTmp.GetComponent<TextMesh>().text = "Select";

        // The scale feedback plays whether or not the unlock succeeds.
        this.TweenLabelScale();

        if (this.CanUnlock() == true)
        {
            this.Unlock();
            // Gold is subtracted as a negative change after the animations have been started.
            Global.ChangeGoldCount(-this.goldUnlockCount);
        }
        else
        {
            // On failure the clone is discarded, so repeated presses do not pile up hidden labels.
            Destroy(this.selectObjectTmp);
        }
    }
}
