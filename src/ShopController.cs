/*
 * Runs the in-game shop. GoToShop slides out whichever menu screen is active, remembers it and its
 * back handler, and slides the shop in. Back closes any open popup first; otherwise it slides the
 * shop out and restores the remembered screen and handler. Static Init hooks Unibill purchase
 * events, and each completed purchase adds gold by pack and turns ads off. Buying or restoring
 * first checks connectivity and shows a no-network popup when offline.
 */
using UnityEngine;
using Unibill;
public class ShopController : MonoBehaviour 
{
	public enum PreviousActiveScreen
	{
		SeasonSelect,
		StageSelect,
		CarSelect,
		Options,
		Garage
	}
	public enum PurchableType
	{
		moneyPack1,
		moneyPack2,
		moneyPack3
	}
	public static ShopController instance;
	public GameObject seasonSelect;
    public GameObject stageSelect;
	public GameObject carSelect;
	public GameObject options;
	public GameObject garage;
	public GameObject popupNoNet;
	/// <summary>
	/// Back handler to reinstall on MenuController when the shop closes.
	/// </summary>
	private event System.Action nextBackAction;
	public GameObject boxes;
	private Vector3 boxesInitPos;
	public static PurchasableItem MoneyPack1;
	public static PurchasableItem MoneyPack2;
	public static PurchasableItem MoneyPack3;
	/// <summary>
	/// Screen that Back returns to; options and garage both record SeasonSelect.
	/// </summary>
	private PreviousActiveScreen prevScr;
	void Awake() {
		// Stored before any slide so SlideIn tweens back to the Inspector position.
		boxesInitPos = boxes.transform.localPosition;
		// Singleton used by the static purchase callbacks and by other panels.
		instance = this;
    }
	
	void Start () {
		MoneyPack1 = Unibiller.GetPurchasableItemById ("com.zensazo_entertainment.fastcarrace.moneypack1");
		MoneyPack2 = Unibiller.GetPurchasableItemById ("com.zensazo_entertainment.fastcarrace.moneypack2");
		MoneyPack3 = Unibiller.GetPurchasableItemById ("com.zensazo_entertainment.fastcarrace.moneypack3");
	}
	
	public static void Init() {
		// Handlers are attached before Initialise so they are in place when it raises its events.
		Unibiller.onTransactionsRestored += onTransactionsRestored;

		Unibiller.onPurchaseFailed += HandleonPurchaseFailed;

		//Listen for purchases completing
		Unibiller.onPurchaseComplete += onPurchased;

		//Listen for the Unibill system coming online
		Unibiller.onBillerReady += onInitialised;

		Unibiller.Initialise();
	}

	static void HandleonPurchaseFailed (Unibill.PurchaseFailedEvent obj)
	{
	}
	public void GoToShopCarNoCash() {
		if (CarSelectPaneNew.instance != null) {
			CarSelectPaneNew.instance.popupNoCash.SetActive(false);
		}
		if (GaragePane.instance != null) {
			GaragePane.instance.noCashPopup.SetActive(false);
		}
		GoToShop();
	}
    public void Restore() {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            popupNoNet.SetActive(true);
            return;
        }
        Unibiller.restoreTransactions();
    }
    public void PlayVideo() {
        if (CarSelectPaneNew.instance != null) {
            CarSelectPaneNew.instance.popupNoCash.SetActive(false);
        }
        if (GaragePane.instance != null) {
            GaragePane.instance.noCashPopup.SetActive(false);
        }
		if (!MIVEFEN.Ads.AdManagerBase<AdManager>.Instance.TryShowRewardedVideo ()) {
			MainSettings.instance.noVideosObj.SetActive(true);
		}
    }

	public void GoToShop() {
        // An active object means the shop is already open, so a second call does nothing.
        if (this.gameObject.activeSelf) {
            return;
        }
        // Touches stay blocked until UnlockOnly runs 0.5 seconds after SlideIn, about one second
        // in all.
        TouchLock.instance.ToggleLock(true);
        // Clears the existing back handlers so only the shop's Back answers the back event.
        MenuController.instance.StopBackEvents();
        MenuController.backEvent += Back;
        if (seasonSelect.activeSelf)
		{
			SeasonSelectPane.instance.SlideOut(false, false);
			nextBackAction = MenuController.instance.BackFromSeasonSelect;
			prevScr = PreviousActiveScreen.SeasonSelect;
        }
        else if (stageSelect.activeSelf)
		{
			StageSelectPane.instance.SlideOut(false);
			nextBackAction = MenuController.instance.BackFromStageSelect;
			prevScr = PreviousActiveScreen.StageSelect;
        }
        else if (carSelect.activeSelf) 
		{
            CarSelectPaneNew.instance.SlideOutPanes();
			nextBackAction = MenuController.instance.BackFromCarSelect;
			prevScr = PreviousActiveScreen.CarSelect;
        }
		else if (options.activeSelf) {
			OptionsPane.instance.SlideOutFromUpBar();
			nextBackAction = MenuController.instance.BackFromSeasonSelect;
			prevScr = PreviousActiveScreen.SeasonSelect;
		}
		else if (garage.activeSelf) {
			GaragePane.instance.SlideOutToRight();
			nextBackAction = MenuController.instance.BackFromSeasonSelect;
			prevScr = PreviousActiveScreen.SeasonSelect;
		}
        // The delay lets the outgoing screen slide away before the shop appears.
        Invoke("SlideIn", .5f);
        
    }
	public void SlideIn() {
        this.gameObject.SetActive(true);
        // Starts the boxes offscreen at local x 1000 and eases them in over 0.5 seconds.
        boxes.transform.localPosition = new Vector3(1000, boxes.transform.localPosition.y, boxes.transform.localPosition.z);
        iTween.MoveTo(boxes,
                      iTween.Hash("position", boxesInitPos,
                                  "time", 0.5f,
                                  "isLocal", true,
                                  "easetype", iTween.EaseType.easeOutCubic));
        Invoke("UnlockOnly", .5f);
    }
    public void SlideOut()
    {
        iTween.MoveTo(boxes,
                      iTween.Hash("position", new Vector3(1000,boxes.transform.localPosition.y, boxes.transform.localPosition.z),
								  "time", .5f,
								  "isLocal", true,
								  "easetype", iTween.EaseType.easeInCubic));
	}
	public void SlideOutToRight()
	{
		// Unlike Back, this exit only detaches Back and restores no previous screen or handler.
		MenuController.backEvent -= Back;
		iTween.MoveTo(boxes,
		              iTween.Hash("position", new Vector3(-2500,boxes.transform.localPosition.y, boxes.transform.localPosition.z),
		            			"time", .5f,
								"isLocal", true,
								"easetype", iTween.EaseType.easeInCubic));
		// Deactivates at 0.6 seconds, after the 0.5 second tween has ended.
		Invoke("Deactivate", .6f);
	}
	void Deactivate() {
        this.gameObject.SetActive(false);
    }
    void UnlockOnly() {
        TouchLock.instance.ToggleLock(false);
    }
    void SlideSeasonSelect() {
        SeasonSelectPane.instance.SlideFromBack();
    }
    public void PopupNoNetClose() {
        popupNoNet.SetActive(false);
    }

    public void Back() {
		// Each press closes at most one popup, checked in this order, and closes the shop only
		// when none is open.
		if (MainSettings.instance.noVideosObj.activeSelf) {
			MainSettings.instance.noVideosObj.SetActive(false);
			return;
		}
		if (MainSettings.instance.thanksObj.activeSelf) {
			MainSettings.instance.thanksObj.SetActive(false);
			return;
		}
		if (CarSelectPaneNew.instance != null && CarSelectPaneNew.instance.popupNoCash.activeSelf) {
			CarSelectPaneNew.instance.CloseNoCash();
			return;
		}	
        if (instance != null && popupNoNet.activeSelf)
        {
            popupNoNet.SetActive(false);
            return;
        }
        MenuController.backEvent -= Back;
        SlideOut();
        // Deactivation waits for the 0.5 second slide, while the previous screen starts sliding in
        // at 0.35 seconds, so the two overlap.
        Invoke("Deactivate", .5f);
		if (prevScr == PreviousActiveScreen.SeasonSelect) {
			SeasonSelectPane.instance.gameObject.SetActive(true);
			Invoke("SlideSeasonSelect", .35f);
        }
		else if (prevScr == PreviousActiveScreen.StageSelect) {
			MenuController.instance.Invoke("SlideStagePane", .35f);
		}
		else if (prevScr == PreviousActiveScreen.CarSelect) {
			CarSelectPaneNew.instance.Invoke("SlideIn", .35f);
		}
		// Handlers are cleared again so only the remembered back action is attached.
		MenuController.instance.StopBackEvents();		
		MenuController.backEvent += nextBackAction;
    }

    public static void onInitialised(UnibillState result){
		Debug.Log(result);
	}
	
	public static void onTransactionsRestored(bool success){
	}
	
	/// <summary>
	/// Relies on instance being set by Awake. The item is matched by reference against the three
	/// stored packs.
	/// </summary>
	public static void onPurchased(PurchasableItem item){
		instance.AddGold (item);
	}
	
	public static void onCancelled(PurchasableItem item){
	}
	
	public static void onFailed(PurchasableItem item){
	}
	void AddGold(PurchasableItem item) {
		if (item == MoneyPack1) {
			// Pack 1 gives 50,000 gold, pack 2 gives 250,000 and pack 3 gives 1,000,000.
			Global.ChangeGoldCount (50000);
		}
		else if (item == MoneyPack2) {
			Global.ChangeGoldCount (250000);
		}
		else if (item == MoneyPack3) {
			Global.ChangeGoldCount (1000000);
		}
		// Runs for any completed purchase, even one that matches no pack.
		DisableAds ();
	}
	void DisableAds() {
		AdManager.adsDisabled = true;
		PlayerPrefs.SetInt ("AdsEnabled", 1);
	}
	public void BuyPack1() {
		// The offline check comes first, so no purchase starts without a connection.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			popupNoNet.SetActive(true);
			return;
		}
		Unibiller.initiatePurchase(MoneyPack1, string.Empty);
	}
	
	public void BuyPack2() {
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			popupNoNet.SetActive(true);
			return;
		}
		Unibiller.initiatePurchase (MoneyPack2, string.Empty);
	}
	
	public void BuyPack3() {
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			popupNoNet.SetActive(true);
			return;
		}
		Unibiller.initiatePurchase(MoneyPack3, string.Empty);
	}
}
