/*
 * Sets up one stage tier's lock for the selected season. Init reads cup and gold prices from
 * LocksPriceConfig and decides whether the tier is open. It then shows or hides the lock, cup and
 * NEW objects and colours or grays the shine elements. The lock state and a first-view flag are
 * kept in PlayerPrefs under keys built from season and tier. TryPerformUnlock plays a label pulse
 * and, when CanUnlock agrees, animates the lock away and saves the tier as unlocked.
 */
using UnityEngine;

public class TierLock : MonoBehaviour 
{
	public bool isLocked;
	public int cupUnlockCount;
	public int goldUnlockCount;
	public GameObject lockObject;
	public int tierNum;
	private int selectedSeasonNum;
	public TextMesh cupUnlockCountLabel;
	public TextMesh goldUnlockCountLabel;
	public ItemShine[] lockedElements;
	public GameObject[] upBarLock;
	public GameObject[] stageBoxLock;
	public GameObject[] upBarNewSign;
    public GameObject[] stageBoxNewSign;
    public GameObject[] stageBoxCups;
	private bool tweenLabelLock;
	public TextMesh selectButtonLabel;
    public GameObject[] upBarCups;
     void Awake()
     {
     }
    public void Init() {
        if (SeasonSelectPane.instance == null) {
            // Without a season pane, the tier is treated as belonging to season 1.
            selectedSeasonNum = 1;
        }
        else {
            selectedSeasonNum = SeasonSelectPane.instance.selectedSeasonNum;
        }
        InitLockPrices();
        bool locked = GetLockStatus();
        // Tier 1 is always open, whatever the saved state or cup count.
        if (tierNum == 1) 
		{
            locked = false;
        }
        isLocked = locked;
        // Open tiers show their stage box cups and hide the tier and box locks.
        if (locked == false) {
			//LOCK IS OPEN
			if(lockObject != null) {
				lockObject.SetActive(false);
			}
			for(int j=0; j<upBarLock.Length; j++)
			{       
				stageBoxCups[j].SetActive(true);
                upBarLock[j].SetActive(false);
				stageBoxLock[j].SetActive(false);
	        }
	        isLocked = false;
            ColorTextures();
        }
        else {
			//LOCK IS CLOSED
			for(int j=0; j<upBarLock.Length; j++)
			{
				upBarLock[j].SetActive(true);
			}
            isLocked = true;
            GrayTextures();
        	for(int j=0; j<stageBoxCups.Length; j++) 
				{
					stageBoxCups[j].SetActive(false);
					stageBoxLock[j].SetActive(true);
					stageBoxNewSign[j].SetActive(false);
					upBarLock[j].SetActive(true);
					upBarNewSign[j].SetActive(false);
					upBarCups[j].SetActive(false);
					upBarLock[j].transform.localPosition = new Vector3(0, -1.6203f,0);
				}
			lockObject.transform.localPosition = new Vector3(0.499f, 0, 0);
				lockObject.SetActive(true);
        }
		ManageNewStatus();
    }
    void InitLockPrices() {
        // Tables are indexed from zero, so season 2, tier 3 reads element [1, 2].
        cupUnlockCount = LocksPriceConfig.stageUnlockCupPrice[selectedSeasonNum - 1, tierNum - 1];
        goldUnlockCount = LocksPriceConfig.stageUnlockGoldPrice[selectedSeasonNum - 1, tierNum - 1];
        if (cupUnlockCountLabel != null) {
            cupUnlockCountLabel.text = cupUnlockCount.ToString();
        }
        if (goldUnlockCountLabel != null) {
            goldUnlockCountLabel.text = goldUnlockCount.ToString();
        }
    }
	void ManageNewStatus()
	{
		// A locked tier hides every NEW sign and skips the first-view flag.
		if(isLocked==true)
		{
			for(int j=0; j<upBarNewSign.Length; j++) {
				upBarNewSign[j].SetActive(false);
	      stageBoxNewSign[j].SetActive(false);
	        }
			return;	
		}
        // The key for season 1, tier 2 is "S01TIER_2_New"; 0 or a missing key means the tier has
        // not been seen yet.
        int newStatus = PlayerPrefs.GetInt("S0" + selectedSeasonNum +  "TIER_" + tierNum + "_New", 0);
        // The first open view stores 1 and hides the stage box cups; later views hide the NEW
        // signs instead.
        if (newStatus == 0)
		{
			//new that is already not viewed, show NEW
            PlayerPrefs.SetInt("S0" + selectedSeasonNum +  "TIER_" + tierNum + "_New", 1);
            for(int j=0; j<upBarNewSign.Length; j++) {
				  stageBoxCups[j].SetActive(false);
	        }
		}
		else
		{
			//old
			for(int j=0; j<upBarNewSign.Length; j++) {
				 upBarNewSign[j].SetActive(false);
	     		 stageBoxNewSign[j].SetActive(false);
	        }
		}			
	}   
	void ColorTextures() 
	{
		for(int k=0; k<lockedElements.Length; k++) {
			lockedElements[k].SetColor(0.0f);
        }
    }
    void GrayTextures() {
		for(int k=0; k<lockedElements.Length; k++) {
			lockedElements[k].SetColor(1.0f);
		}

    }
    //Return the lock status for the selected track: True = LOCK; False = UNLOCK
    bool GetLockStatus() {
        bool lockStatus = true;
        // Enough cups open the tier regardless of the saved flag. Otherwise a saved _Lock value of
        // 1 opens it, and 0 or a missing key keeps it locked. Example: 5 cups against a price of 6
        // with no saved key gives locked.
        if (Global.cupCount >= cupUnlockCount) {
            return false;
        }
        int savedLockStatus = PlayerPrefs.GetInt("S0" + selectedSeasonNum +  "TIER_" + tierNum + "_Lock", 0);
        if (savedLockStatus == 0) { 
            lockStatus = true;
        }
        else {
            lockStatus = false;
        }
        return lockStatus;
    }
    public void TryPerformUnlock() {
        TweenLabelScale();
        // The label pulse plays even when no unlock happens.
        if (CanUnlock()) {
            Unlock();
        }
    }
    bool CanUnlock() {
        bool unlock = false;
        return unlock;
    }
    void Unlock()
	{
        // The lock rises to local y 305 over 0.35 seconds. Meanwhile the NEW signs drop in from y
        // -27 to the origin and the tier and box locks move to y 50.
        iTween.MoveTo(lockObject,
                      iTween.Hash("position", new Vector3(lockObject.transform.localPosition.x, 305, lockObject.transform.localPosition.z),
                                  "time", .35f,
                                  "islocal", true,
                                  "easetype", iTween.EaseType.easeInOutCubic));
        
		for(int k=0; k<lockedElements.Length; k++) {
			lockedElements[k].SetColorSmooth();
		}
        for(int j=0; j<upBarNewSign.Length; j++) 
		{       
		   upBarNewSign[j].transform.localPosition = new Vector3(upBarNewSign[j].transform.localPosition.x, -27, upBarNewSign[j].transform.localPosition.z);
		   upBarNewSign[j].SetActive(true);
		   stageBoxNewSign[j].transform.localPosition = new Vector3(stageBoxNewSign[j].transform.localPosition.x, -27, stageBoxNewSign[j].transform.localPosition.z);
		   stageBoxNewSign[j].SetActive(true); 
		}  
		for(int j=0; j<upBarNewSign.Length; j++) 
		{
			iTween.MoveTo(upBarNewSign[j],
					  iTween.Hash("position", new Vector3(0,0,0),
								  "time", .35f,
								  "islocal", true,
								  "easetype", iTween.EaseType.easeInOutCubic));
					  
			iTween.MoveTo(upBarLock[j],
						  iTween.Hash("position", new Vector3(upBarLock[j].transform.localPosition.x, 50, upBarLock[j].transform.localPosition.z),
			                          "time", .35f,
			                          "islocal", true,
			                          "easetype", iTween.EaseType.easeInOutCubic));

			iTween.MoveTo(stageBoxNewSign[j],
						  iTween.Hash("position", new Vector3(0,0,0),
			                          "time", .35f,
			                          "islocal", true,
			                          "easetype", iTween.EaseType.easeInOutCubic));

			iTween.MoveTo(stageBoxLock[j],
						  iTween.Hash("position", new Vector3(upBarLock[j].transform.localPosition.x, 50, upBarLock[j].transform.localPosition.z),
			                          "time", .35f,
			                          "islocal", true,
			                          "easetype", iTween.EaseType.easeInOutCubic));
		}
		// Saving 1 makes GetLockStatus report the tier as open on later Inits.
		SetLockStatus(1);
		isLocked = false;
    } 
	void SetLockStatus(int status)
    {		
        PlayerPrefs.SetInt("S0" + selectedSeasonNum +  "TIER_" + tierNum + "_Lock", status);
    }
    void TweenLabelScale() {
        // Only the first call plays the pulse; later calls return while tweenLabelLock is set.
        if (!tweenLabelLock) {
            tweenLabelLock = true;
        }
        else {
            return;
        }
        if (selectButtonLabel.gameObject.activeInHierarchy) {
            // ScaleFrom animates the label from 0.75 scale back to its current scale over 0.5
            // seconds, then calls ResetLabelScale on this object.
            iTween.ScaleFrom(selectButtonLabel.gameObject,
                             iTween.Hash("name", "PerformUnlockTween",
                                         "scale", new Vector3(0.75f, 0.75f, 0.75f),
                                         "time", .5f,
                                         "oncompletetarget", this.gameObject,
                                         "oncomplete", "ResetLabelScale"));
        }
    }
}
