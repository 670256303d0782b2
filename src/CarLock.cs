/*
 * Shows and changes the lock state of one car slot, either in the car select pane or in the garage
 * when isGarage is set. Init reads the season and car lock flags from PlayerPrefs and looks up the
 * cup and gold unlock prices in LocksPriceConfig. It then shows or hides the lock, the price
 * labels and the grayscale on the ItemShine elements. TryPerformUnlock handles an unlock tap: it
 * clones the button label as a hidden "Select" label. If Global.goldCount covers the price, Unlock
 * animates the lock away, fades the clone in and saves the unlock flag, and then the gold is
 * taken.
 */
using UnityEngine;

public class CarLock : MonoBehaviour
{
	public int carNum;

	public bool isLocked;

	public bool isGarage;

	public int cupUnlockCount;

	public int goldUnlockCount;

	public TextMesh priceLabel;

	public float priceValue;

	public GameObject upBarLock;

	private int selectedSeasonNum;

	public ItemShine[] lockedElements;

	public TextMesh selectButtonLabel;

	public GameObject selectButtonLockedBG;

	public GameObject selectButtonUnlockedBG;

	public GameObject upBarCup;

	public GameObject upBarNewSign;

	public GameObject carLock;

	public TextMesh cupUnlockCountLabel;

	public TextMesh goldUnlockCountLabel;

	public GameObject seasonLockLabel;

	public GameObject goldSprite;

	public GameObject needLabel;

	public GameObject goldUnlockLabel;

	public GameObject noCashPopup;

	private bool tweenLabelLock;

	private GameObject selectObjectTmp;

	private int newCarNum;

	private void Awake()
	{
	}

	/// <summary>
	/// Order matters here: the season must be known before InitLockPrices and GetLockStatus run,
	/// because both use it together with carNum in their keys and indexes.
	/// </summary>
	public void Init()
	{
		InitPrice();
		if (SeasonSelectPane.instance == null)
		{
			selectedSeasonNum = 1;
		}
		else
		{
			selectedSeasonNum = SeasonSelectPane.instance.selectedSeasonNum;
		}
		// In the garage, carNum runs from 1 to 15 across all seasons. GarageSeasonNumber must read
		// it before it is replaced by the position within the season; for example, carNum 8 gives
		// season 3 and car 2.
		if (isGarage)
		{
			selectedSeasonNum = GarageSeasonNumber();
			newCarNum = GetNewCarNum();
			carNum = newCarNum;
		}
		InitLockPrices();
		bool flag = GetLockStatus();
		// The first car of a season is never locked in the select pane. In the garage it is locked
		// only while its season is locked.
		if (carNum == 1)
		{
			if (!isGarage)
			{
				flag = false;
			}
			else
			{
				flag = GetSeasonLockStatus();
			}
		}
		// The collider lets a locked garage car take taps. The season block below switches it off
		// again if the season itself is still locked.
		if (isGarage && flag)
		{
			base.GetComponent<BoxCollider>().enabled = true;
		}
		if (GetSeasonLockStatus() && seasonLockLabel != null)
		{
			seasonLockLabel.SetActive(true);
			goldSprite.SetActive(false);
			needLabel.SetActive(false);
			goldUnlockLabel.SetActive(false);
			if (isGarage)
			{
				base.GetComponent<BoxCollider>().enabled = false;
			}
		}
		else if (seasonLockLabel != null)
		{
			seasonLockLabel.SetActive(false);
			if (flag)
			{
				goldSprite.SetActive(true);
				needLabel.SetActive(true);
				goldUnlockLabel.SetActive(true);
			}
		}
		if (!flag)
		{
			if (carLock != null)
			{
				carLock.SetActive(false);
			}
			upBarLock.SetActive(false);
			isLocked = false;
			ColorTextures();
		}
		else
		{
			// Puts the lock back at its resting place, because Unlock moves it up to y 305 with a
			// tween.
			carLock.SetActive(true);
			carLock.transform.localPosition = new Vector3(0f, 0f, -19.64503f);
			upBarLock.SetActive(true);
			if (!isGarage)
			{
				upBarLock.transform.localPosition = Vector3.zero;
			}
			isLocked = true;
			InitPrice();
			GrayTextures();
		}
	}

	/// <summary>
	/// Returns true while the season is still locked. Only a stored value of 1 counts as unlocked,
	/// and a missing key reads as 0.
	/// </summary>
	private bool GetSeasonLockStatus()
	{
		bool result = true;
		int @int = PlayerPrefs.GetInt("S0" + selectedSeasonNum + "_Lock", 0);
		if (@int == 1)
		{
			result = false;
		}
		return result;
	}

	private int GarageSeasonNumber()
	{
		if (carNum >= 1 && carNum <= 3)
		{
			return 1;
		}
		if (carNum >= 4 && carNum <= 6)
		{
			return 2;
		}
		if (carNum >= 7 && carNum <= 9)
		{
			return 3;
		}
		if (carNum >= 10 && carNum <= 12)
		{
			return 4;
		}
		if (carNum >= 13 && carNum <= 15)
		{
			return 5;
		}
		return 1;
	}

	private int GetNewCarNum()
	{
		if (carNum == 1 || carNum == 4 || carNum == 7 || carNum == 10 || carNum == 13)
		{
			return 1;
		}
		if (carNum == 2 || carNum == 5 || carNum == 8 || carNum == 11 || carNum == 14)
		{
			return 2;
		}
		if (carNum == 3 || carNum == 6 || carNum == 9 || carNum == 12 || carNum == 15)
		{
			return 3;
		}
		return 1;
	}

	/// <summary>
	/// Both numbers are 1-based, so row selectedSeasonNum - 1 and column carNum - 1 are read.
	/// Garage cars must already be mapped to their position within the season at this point.
	/// </summary>
	private void InitLockPrices()
	{
		cupUnlockCount = LocksPriceConfig.carUnlockCupPrice[selectedSeasonNum - 1, carNum - 1];
		goldUnlockCount = LocksPriceConfig.carUnlockGoldPrice[selectedSeasonNum - 1, carNum - 1];
		if (cupUnlockCountLabel != null)
		{
			cupUnlockCountLabel.text = cupUnlockCount.ToString();
		}
		if (goldUnlockCountLabel != null)
		{
			goldUnlockCountLabel.text = goldUnlockCount.ToString();
		}
	}

	private void ColorTextures()
	{
		for (int i = 0; i < lockedElements.Length; i++)
		{
			lockedElements[i].SetColor(0f);
		}
	}

	private void GrayTextures()
	{
		selectButtonLabel.text = "Unlock";
		selectButtonLabel.color = Color.gray;
		for (int i = 0; i < lockedElements.Length; i++)
		{
			lockedElements[i].SetColor(1f);
		}
	}

	private void InitPrice()
	{
		priceLabel.text = priceValue.ToString();
	}

	/// <summary>
	/// A missing key reads as 0 and means locked. Any other stored value means unlocked, and Unlock
	/// writes 1.
	/// </summary>
	private bool GetLockStatus()
	{
		bool result = true;
		int @int = PlayerPrefs.GetInt("S0" + selectedSeasonNum + "CAR_" + carNum + "_Lock", 0);
		if (@int == 0)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Only gold is checked, and an exact match is enough: 100 gold against a price of 100 unlocks
	/// the car and leaves 0.
	/// </summary>
	private bool CanUnlock()
	{
		bool result = true;
		if (Global.goldCount < goldUnlockCount)
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Needs selectObjectTmp from TryPerformUnlock, because it activates that clone and fades it in
	/// while the original label fades out. Every tween here lasts 0.35 seconds.
	/// </summary>
	private void Unlock()
	{
		iTween.MoveTo(carLock, iTween.Hash("position", new Vector3(carLock.transform.localPosition.x, 305f, carLock.transform.localPosition.z), "time", 0.35f, "islocal", true, "easetype", iTween.EaseType.easeInOutCubic));
		for (int i = 0; i < lockedElements.Length; i++)
		{
			lockedElements[i].SetColorSmooth();
		}
		iTween.FadeTo(selectButtonLockedBG, iTween.Hash("alpha", 0f, "time", 0.35f));
		selectButtonUnlockedBG.SetActive(true);
		iTween.FadeTo(selectButtonUnlockedBG, iTween.Hash("alpha", 1f, "time", 0.35f));
		iTween.MoveTo(upBarLock, iTween.Hash("position", new Vector3(upBarLock.transform.localPosition.x, 50f, upBarLock.transform.localPosition.z), "time", 0.35f, "islocal", true, "easetype", iTween.EaseType.easeInOutCubic));
		selectObjectTmp.SetActive(true);
		iTween.FadeTo(selectButtonLabel.gameObject, iTween.Hash("alpha", 0f, "time", 0.35f));
		iTween.FadeTo(selectObjectTmp.gameObject, iTween.Hash("alpha", 1f, "time", 0.35f));
		SetLockStatus(1);
		isLocked = false;
	}

	private void SetLockStatus(int status)
	{
		PlayerPrefs.SetInt("S0" + selectedSeasonNum + "CAR_" + carNum + "_Lock", status);
	}

	/// <summary>
	/// Once tweenLabelLock is set, later calls return at once, so only the first tap scales the
	/// label. Nothing in this file clears the flag.
	/// </summary>
	private void TweenLabelScale()
	{
		if (!tweenLabelLock)
		{
			tweenLabelLock = true;
		}
		else
		{
			return;
		}
		if (selectButtonLabel.gameObject.activeInHierarchy)
		{
			iTween.ScaleFrom(selectButtonLabel.gameObject, iTween.Hash("name", "PerformUnlockTween", "scale", new Vector3(0.75f, 0.75f, 0.75f), "time", 0.5f, "oncompletetarget", base.gameObject, "oncomplete", "ResetLabelScale"));
		}
	}

	/// <summary>
	/// The first garage car and any car that is already unlocked ignore the tap.
	/// </summary>
	public void TryPerformUnlock()
	{
		if (isGarage && carNum == 1)
		{
			return;
		}
		if (!isLocked)
		{
			return;
		}
		// The clone takes the label's parent and position so it can fade in exactly over it as the
		// new "Select" text.
		selectObjectTmp = Object.Instantiate(selectButtonLabel.gameObject) as GameObject;
		selectObjectTmp.SetActive(false);
		selectObjectTmp.transform.parent = selectButtonLabel.gameObject.transform.parent;
		selectObjectTmp.transform.localPosition = selectButtonLabel.transform.localPosition;
		selectObjectTmp.GetComponent<TextMesh>().color = Color.white;
		selectObjectTmp.GetComponent<TextMesh>().text = "Select";
		TweenLabelScale();
		if (CanUnlock())
		{
			Unlock();
			// The gold is taken after Unlock has already saved the unlock flag.
			Global.ChangeGoldCount(-goldUnlockCount);
		}
		else
		{
			// The unused clone is destroyed so that failed taps leave no hidden copies behind.
			Object.Destroy(selectObjectTmp);
			noCashPopup.SetActive(true);
		}
	}
}
