/*
 * Turns taps on a swipe panel into selections. Mouse events are forwarded to the PaneSwipeNew
 * control, and a press shorter than 0.25 seconds counts as a tap. Select then acts by currScreen.
 * Season, stage and car panels play a shine and, unless locked, switch the menu and swap the back
 * handler. Shop panels call ShopController by panelNum, and garage panels try an unlock.
 */
using UnityEngine;
using System.Collections;

public class SelectMode : MonoBehaviour 
{
    public enum CurrScreen
    {
        SeasonSelect,
        StageSelect,
        CarSelect,
        Shop,
        Garage
    }
    /// <summary>
    /// Swipe control that owns the pane positions; Select ignores taps while its isMoving is set.
    /// </summary>
    public PaneSwipeNew control;
    public int panelNum;
    private float time;
    public ItemShine[] itemShine;
    public bool selected;
    private bool once;
    public CurrScreen currScreen;

    void Awake()
    {
        // Falls back to child ItemShine components only when none were assigned in the Inspector;
        // Select only uses index 0.
        if (itemShine.Length == 0) {
            itemShine = GetComponentsInChildren<ItemShine>();
        }
    }
    void OnMouseDown()
    {
        // Halts any running snap-back so the drag starts from the current position.
        StopCoroutine("SetAtZero");
        control.OnTouchDown();
        time = Time.time;
    }
    void OnMouseDrag()
    {
        control.OnTouchDrag();
    }

    public void OnMouseUp()
    {
        control.OnTouchUp();
        // Example: pressed at 10.00 and released at 10.20 gives 0.20, a tap. Released at 10.30
        // gives 0.30, so only the swipe release runs.
        if (Time.time - time < 0.25f)
        {
            Select(false);
        }
    }
    public void Select(bool instant)
    {
        // While the panes are still moving, the release is passed to the control instead of
        // selecting.
        if (!control.isMoving)
        {
            if (currScreen == CurrScreen.SeasonSelect)
            {
                itemShine[0].StopShining();
                itemShine[0].SelectShineStart();
                SeasonLock s = GetComponent<SeasonLock>();
                // A locked season only attempts an unlock; no selection follows.
                if (s.isLocked == true)
                {
                    s.TryPerformUnlock();
                    return;
                }
                // A non-instant selection waits for the shine's afterShineEvent; an instant one
                // runs at once.
                if (!instant) {
                    itemShine[0].afterShineEvent += SeasonSelect;
                } else {
                    SeasonSelect();
                }
            }
            else if (currScreen == CurrScreen.StageSelect)
            {
                itemShine[0].StopShining();
                itemShine[0].SelectShineStart();
                TierLock tr = transform.parent.GetComponent<TierLock>();
                if (tr.isLocked == true)
                {
                    tr.TryPerformUnlock();
                    return;
                }
                itemShine[0].afterShineEvent += StageSelect;
            }
            else if (currScreen == CurrScreen.CarSelect)
            {
                itemShine[0].StopShining();
                itemShine[0].SelectShineStart();
                CarLock a = transform.GetComponent<CarLock>();
                if (a.isLocked == true)
                {
                    a.TryPerformUnlock();
                    return;
                }
                itemShine[0].afterShineEvent += CarSelect;
            }
            else if (currScreen == CurrScreen.Shop)
            {
                // panelNum 0 plays a rewarded video and 1 to 3 buy the matching money pack; other
                // values do nothing.
                if (panelNum == 0) {
                    AdColonyShop();
                }
                else if (panelNum == 1) {
                    Buy1();
                }
                else if (panelNum == 2) {
                    Buy2();
                }
				else if (panelNum == 3) {
					Buy3();
				}
            }
            else if (currScreen == CurrScreen.Garage)
            {
                GetComponent<CarLock>().TryPerformUnlock();
            }
        }
        else
        {
            control.OnMouseUp();
        }
    }
    void AdColonyShop() {
        ShopController.instance.PlayVideo();
    }
    void Buy1() {
        ShopController.instance.BuyPack1();
    }
    void Buy2() {
        ShopController.instance.BuyPack2();
    }
	void Buy3() {
		ShopController.instance.BuyPack3();
	}

    /// <summary>
    /// C# events allow removing a handler that was never added, so all three can be removed from
    /// every shine.
    /// </summary>
    public void StopEvents() {
        for (int i = 0; i < itemShine.Length; i++) {
            itemShine[i].afterShineEvent -= SeasonSelect;
            itemShine[i].afterShineEvent -= StageSelect;
            itemShine[i].afterShineEvent -= CarSelect;            
        }
    }

    void SeasonSelect() {
        MenuController.instance.Invoke("SwitchToStageSelect", 0f);
        MenuController.backEvent -= MenuController.instance.BackFromSeasonSelect;
        MenuController.backEvent += MenuController.instance.BackFromStageSelect;   
        // Normal selection records this panel's number. With instantFade the previous season is
        // reused, and a trial race forces season 1.
        if (!SeasonSelectPane.instantFade) {
            SeasonSelectPane.instance.selectedSeasonNum = panelNum;
            SeasonSelectPane.prevSelectedSeasonNum = panelNum;
        }
        else {
            SeasonSelectPane.instance.selectedSeasonNum = SeasonSelectPane.prevSelectedSeasonNum;
            if (MenuController.isTrialRace){
                SeasonSelectPane.instance.selectedSeasonNum = 1;
            }
        }
        if (Loader.instance != null) {
            // The label shows the pane's selected season when selSeNum is nonzero, otherwise this
            // panel's number, e.g. "Season 3" for panelNum 3.
            if (SeasonSelectPane.selSeNum != 0) {
                Loader.instance.gameLoadingLabels[1].GetComponent<TextMesh>().text = "Season " + SeasonSelectPane.instance.selectedSeasonNum;
            }
            else {
                Loader.instance.gameLoadingLabels[1].GetComponent<TextMesh>().text = "Season " + panelNum;
            }
        }
    }
    void StageSelect() {        
        StageSelectPane.instance.selectedTrackNum = GetComponent<TrackSelectInfo>().selectedTrackNum;        
        StageSelectPane.instance.StageSelect();        
        MenuController.instance.Invoke("SwitchToCarSelectNew", 0f);
        MenuController.backEvent -= MenuController.instance.BackFromStageSelect;
        MenuController.backEvent += MenuController.instance.BackFromCarSelect; 
        if (Loader.instance != null) {
            Loader.instance.gameLoadingLabels[0].GetComponent<TextMesh>().text = GetComponent<TrackSelectInfo>().displayName;
            Loader.instance.gameLoadingLabels[2].GetComponent<TextMesh>().text = GetComponent<TrackSelectInfo>().trackName.text;     
        }
        if (PrizeCondition.instance != null) 
		{
			PrizeCondition.instance.InitLabels(GetComponent<TrackSelectInfo>().gameMode);		 			
        }
        // The cast truncates, so an actualPosition of 2.7 is stored as tier 2.
        StageSelectPane.prevSelectedTierNum = (int)control.actualPosition;
    }
    void CarSelect() {
        
        // The once flag is never reset in this class, so each component runs its car selection at
        // most once.
        if (once) 
		{
			return;
		}
        once = true;
        MenuController.backEvent -= MenuController.instance.BackFromCarSelect;
        MenuController.instance.StopBackEvents();
        CarSelectPaneNew.instance.CarSelected(panelNum);
    }
    /// <summary>
    /// Nudges ActualPosition by 0.04 per step toward whichever side brings this object's local x
    /// back within ±1, restarting itself by name. Once inside that range it rounds the value, e.g.
    /// 2.98 becomes 3. Every pass, including those that restart, lays pane i out at xPosVal *
    /// (ActualPosition + i).
    /// </summary>
    IEnumerator SetAtZero()
    {
        if (transform.localPosition.x > 1f)
        {
            control.ActualPosition -= 0.04f;
            yield return new WaitForSeconds(0.00001f);
            StartCoroutine("SetAtZero");
        }
        else if (transform.localPosition.x < -1f)
        {
            control.ActualPosition += 0.04f;
            yield return new WaitForSeconds(0.00001f);
            StartCoroutine("SetAtZero");
        }
        else
        {
            control.ActualPosition = Mathf.RoundToInt(control.ActualPosition);
        }



        for (int i = 0; i < control.panes.Length; i++)
        {
            control.panes[i].localPosition = new Vector3(control.xPosVal * (control.ActualPosition + i), control.panes[i].localPosition.y, control.panes[i].localPosition.z);
        }
    }
}
