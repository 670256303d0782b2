/*
 * Drives the garage screen. On wake it writes fixed speed, acceleration, handling and price values
 * into each CarDetails and shows them as alpha-cutoff stat bars. GoToGarage slides out the active
 * menu pane, remembers that pane and its back action, and takes over the menu back event. It then
 * slides the garage in half a second later, with touch locked until the slide ends. Back reverses
 * this: the garage slides out, the remembered pane returns after 0.35 s and its back handler is
 * restored.
 */
using System;

using UnityEngine;

public class GaragePane : MonoBehaviour
{
	public enum PreviousActiveScreen { SeasonSelect, StageSelect, CarSelect, Shop, Options };

	public static GaragePane instance;
	public CarDetails[] carDetails;

	public MeshRenderer[] statAccel;
	public MeshRenderer[] statSpeed;
	public MeshRenderer[] statHandling;

	public GameObject seasonSelect;
	public GameObject stageSelect;
	public GameObject carSelect;
	public GameObject shop;
	public GameObject options;

	public GameObject boxes;
	/// <summary>
	/// Captured in Init; SlideIn animates the boxes back to this position.
	/// </summary>
	Vector3 boxesInitPos;

	public CarLock[] carLock;
	public GameObject noCashPopup;

	PreviousActiveScreen prevScr;
	/// <summary>
	/// Back handler of the screen the garage replaced; Back attaches it again to
	/// MenuController.backEvent.
	/// </summary>
	event Action nextBackAction;

	// Use this for initialization
	void Awake()
	{
		Init();
	}

	public void Init()
	{
		instance = this;
		boxesInitPos = boxes.transform.localPosition;

		// Fifteen cars in five tiers of three. Within a tier, speed and price are shared,
		// acceleration rises by 0.08 and handling by 0.04 per car. The arguments are speed,
		// acceleration, handling and price.
		InitCarDetails(0, carDetails[0], 0.45f, 0.5f, 0.75f, 100);
		InitCarDetails(1, carDetails[1], 0.45f, 0.58f, 0.79f, 100);
		InitCarDetails(2, carDetails[2], 0.45f, 0.66f, 0.83f, 100);

		InitCarDetails(3, carDetails[3], 0.58f, 0.69f, 0.68f, 150);
		InitCarDetails(4, carDetails[4], 0.58f, 0.77f, 0.72f, 150);
		InitCarDetails(5, carDetails[5], 0.58f, 0.85f, 0.76f, 150);

		InitCarDetails(6, carDetails[6], 0.72f, 0.64f, 0.58f, 200);
		InitCarDetails(7, carDetails[7], 0.72f, 0.72f, 0.62f, 200);
		InitCarDetails(8, carDetails[8], 0.72f, 0.80f, 0.66f, 200);

		InitCarDetails(9, carDetails[9], 0.87f, 0.73f, 0.90f, 250);
		InitCarDetails(10, carDetails[10], 0.87f, 0.81f, 0.94f, 250);
		InitCarDetails(11, carDetails[11], 0.87f, 0.89f, 0.98f, 250);


		InitCarDetails(12, carDetails[12], 0.95f, 0.90f, 0.80f, 300);
		InitCarDetails(13, carDetails[13], 0.95f, 0.98f, 0.84f, 300);
		InitCarDetails(14, carDetails[14], 0.95f, 1.06f, 0.88f, 300);
	}

	/// <summary>
	/// Stores the stats on the given CarDetails and sets _Cutoff on each bar; index selects the bar
	/// renderers. Reading .material gives each renderer its own material instance, so the bars do
	/// not share a value.
	/// </summary>
	private void InitCarDetails(int index, CarDetails carDetails, float speedStat, float accelStat, float handlingStat, int price)
	{
		carDetails.speedStat = speedStat;
		carDetails.accelStat = accelStat;
		carDetails.handlingStat = handlingStat;

		carDetails.price = price;

		statAccel[index].material.SetFloat("_Cutoff", accelStat);
		statSpeed[index].material.SetFloat("_Cutoff", speedStat);
		statHandling[index].material.SetFloat("_Cutoff", handlingStat);
		
	}

	public void CloseNoCash(){ noCashPopup.SetActive(false); }

	public void GoToGarage()
	{
		// Ignored while the garage is already open, so a repeated call does not restart the
		// transition.
		if(gameObject.activeSelf)
			return;

		if(noCashPopup.activeSelf)
			noCashPopup.SetActive(false);

		// Locks are numbered from 2, so carLock[0] handles car 2; Init runs only after all numbers
		// are set.
		for(int i = 0; i < carLock.Length; i++)
			carLock[i].carNum = i + 2;

		for(int i = 0; i < carLock.Length; i++)
			carLock[i].Init();

		// Touch stays locked until UnlockOnly runs, about one second later (0.5 s delay plus the
		// 0.5 s slide).
		TouchLock.instance.ToggleLock(true);
		MenuController.instance.StopBackEvents();
		// Back is added after StopBackEvents, so it becomes the handler for the menu back event.
		MenuController.backEvent += Back;
		if(seasonSelect.activeSelf)
		{
			SeasonSelectPane.instance.SlideOut(false, false);
			nextBackAction = MenuController.instance.BackFromSeasonSelect;
			prevScr = PreviousActiveScreen.SeasonSelect;
		}
		else if(stageSelect.activeSelf)
		{
			StageSelectPane.instance.SlideOut(false);
			nextBackAction = MenuController.instance.BackFromStageSelect;
			prevScr = PreviousActiveScreen.StageSelect;
		}
		else if(carSelect.activeSelf)
		{
			CarSelectPaneNew.instance.SlideOutPanes();
			nextBackAction = MenuController.instance.BackFromCarSelect;
			prevScr = PreviousActiveScreen.CarSelect;
		}
		else if(shop.activeSelf)
		{
			// From Shop, Back returns to season select.
			ShopController.instance.SlideOutToRight();
			nextBackAction = MenuController.instance.BackFromSeasonSelect;
			prevScr = PreviousActiveScreen.SeasonSelect;
		}
		else if(options.activeSelf)
		{
			// From Options, Back also returns to season select.
			OptionsPane.instance.SlideOutFromUpBar();
			nextBackAction = MenuController.instance.BackFromSeasonSelect;
			prevScr = PreviousActiveScreen.SeasonSelect;
		}

		// SlideIn runs half a second after the outgoing pane's slide call.
		Invoke("SlideIn", 0.5f);
	}
	
	private void SlideIn()
	{
		gameObject.SetActive(true);
		// Places the boxes off screen at x 1000, then eases them back to their captured position
		// over 0.5 s.
		boxes.transform.localPosition = new Vector3(1000f, boxes.transform.localPosition.y, boxes.transform.localPosition.z);
		iTween.MoveTo(boxes, iTween.Hash("position", boxesInitPos, "time", 0.5f, "isLocal", true, "easetype", iTween.EaseType.easeOutCubic));
		// Timed to run as the 0.5 s slide finishes.
		Invoke("UnlockOnly", 0.5f);
	}

	public void SlideOut()
	{
		// Only moves the boxes off screen; callers schedule Deactivate themselves.
		iTween.MoveTo(boxes, iTween.Hash("position", new Vector3(1000f, boxes.transform.localPosition.y, boxes.transform.localPosition.z), "time", 0.5f, "isLocal", true, "easetype", iTween.EaseType.easeInCubic));

	}

	private void Deactivate()
	{
		gameObject.SetActive(false);
	}

	private void UnlockOnly()
	{
		TouchLock.instance.ToggleLock(false);
	}

	public void SlideOutToRight()
	{
		// The pane that replaces the garage takes over the back event.
		MenuController.backEvent -= Back;
		// Slides the boxes far to the left, then deactivates the pane when the 0.5 s move ends.
		iTween.MoveTo(boxes, iTween.Hash("position", new Vector3(-11737f, boxes.transform.localPosition.y, boxes.transform.localPosition.z), "time", 0.5f, "isLocal", true, "easetype", iTween.EaseType.easeInCubic));
		Invoke("Deactivate", 0.5f);
	}

	private void SlideSeasonSelect()
	{
		SeasonSelectPane.instance.SlideFromBack();
	}

	private void Back()
	{
		// If the no-cash popup is open, Back only closes it, and the garage stays open and
		// subscribed.
		if(noCashPopup.activeSelf)
		{
			noCashPopup.SetActive(false);
			return;
		}
		MenuController.backEvent -= Back;

		SlideOut();
		Invoke("Deactivate", 0.5f);
		// The remembered screen starts sliding back in at 0.35 s, while the garage is still moving
		// out.
		if(prevScr == PreviousActiveScreen.SeasonSelect)
		{
			SeasonSelectPane.instance.gameObject.SetActive(true);
			Invoke("SlideSeasonSelect", 0.35f);
		}
		else if(prevScr == PreviousActiveScreen.StageSelect)
		{
			MenuController.instance.Invoke("SlideStagePane", 0.35f);
		}
		else if(prevScr == PreviousActiveScreen.CarSelect)
		{
			CarSelectPaneNew.instance.Invoke("SlideIn", 0.35f);
		}
		else if(prevScr == PreviousActiveScreen.Shop)
		{
			ShopController.instance.Invoke("SlideIn", 0.35f);
		}
		MenuController.instance.StopBackEvents();
		// Gives the back event to the restored screen's handler.
		MenuController.backEvent += nextBackAction;
	}
}
