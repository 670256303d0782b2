/*
 * Store screen. Start initialises in-app purchases and listens for the premium unlock, which
 * closes the page. The unlock and restore actions call StoreManager. Back, by button or escape,
 * hides the page and lets MenuController report the screen shown again.
 */
using UnityEngine;

public class StorePage : MonoBehaviour, IEscapeBackable
{
	void Start ()
	{
		StoreManager.InitIAP();
		PlayerData.PremiumUnlockedEvent += UnlockPurchased;
	}

	void OnDestroy ()
	{
		PlayerData.PremiumUnlockedEvent -= UnlockPurchased;
	}

	void OnEnable()
	{
		EscapeButtonHandler.Register(this);
	}
	
	void OnDisable()
	{
		EscapeButtonHandler.Deregister(this);
	}

	void UnlockPurchased()
	{
		this.gameObject.SetActive(false);
	}

	void BackAction()
	{
		this.gameObject.SetActive(false);
		MenuController.instance.StoreHidden();
	}

	public void UnlockAction ()
	{
		StoreManager.GetItem(0);
	}

	void RestoreAction ()
	{
		StoreManager.Restore();
	}

	public void EscapeButtonAction() 
	{
		BackAction();
	}
}
