using System;
using UnityEngine;

/// <summary>
/// Options pane that slides in over whichever menu pane is showing. GoToOptions locks touch, slides
/// that pane out and records which screen to return to and its back handler. It also subscribes
/// Back to MenuController.backEvent. Half a second later SlideIn shows the boxes, and after another
/// half second touch unlocks. Back reverses this: it slides out, restores the recorded screen and
/// reinstalls its back handler. Awake sets the static instance.
/// </summary>
public class OptionsPane : MonoBehaviour {
	
	public static OptionsPane instance;
	
	public GameObject seasonSelect, stageSelect, carSelect, shop, garage, boxes;
	
	/// <summary>
	/// Resting position captured at Awake; every slide-in tweens the boxes back to it.
	/// </summary>
	private Vector3 boxesInitPos;
	
	public GameObject steering, audio;
	
	/// <summary>
	/// Back handler to install on MenuController after leaving options.
	/// </summary>
	private event Action nextBackAction;
	
	private PreviousActiveScreen prevScr;
	
	private void Awake () {
		Init();
	}
	
	private void Init () {
		instance = this;
		boxesInitPos = boxes.transform.localPosition;
	}
	
	public void SwitchToSteering () {
		steering.SetActive(true);
		audio.SetActive(false);
	}
	
	public void SwitchToAudio () {
		steering.SetActive(false);
		audio.SetActive(true);
	}
	
	public void GoToOptions () {
		// Already open, so the pane is not entered twice.
		if (gameObject.activeSelf) {
			return;
		}
		
		TouchLock.instance.ToggleLock(true);
		MenuController.instance.StopBackEvents();
		// Back stays subscribed until Back or SlideOutFromUpBar removes it.
		MenuController.backEvent += Back;
		
		if (seasonSelect.activeSelf) {
			SeasonSelectPane.instance.SlideOut(false, false);
			nextBackAction = MenuController.instance.BackFromSeasonSelect;
			prevScr = PreviousActiveScreen.SeasonSelect;
		} else if (stageSelect.activeSelf) {
			StageSelectPane.instance.SlideOut(false);
			nextBackAction = MenuController.instance.BackFromStageSelect;
			prevScr = PreviousActiveScreen.StageSelect;
		} else if (carSelect.activeSelf) {
			CarSelectPaneNew.instance.SlideOutPanes();
			nextBackAction = MenuController.instance.BackFromCarSelect;
			prevScr = PreviousActiveScreen.CarSelect;
		} else if (shop.activeSelf) {
			ShopController.instance.SlideOutToRight();
			nextBackAction = MenuController.instance.BackFromSeasonSelect;
			prevScr = PreviousActiveScreen.SeasonSelect;
		} else if (garage.activeSelf) {
			GaragePane.instance.SlideOutToRight();
			nextBackAction = MenuController.instance.BackFromSeasonSelect;
			prevScr = PreviousActiveScreen.SeasonSelect;
		}
		
		// The outgoing pane's slide has already started when this half-second wait begins.
		Invoke("SlideIn", 0.5f);
	}
	
	private void SlideIn () {
		gameObject.SetActive(true);
		// Starts the boxes at local x 1000, then tweens them to the captured position over 0.5 s.
		boxes.transform.localPosition= new Vector3(1000f, boxes.transform.localPosition.y, boxes.transform.localPosition.z);
		iTween.MoveTo(boxes, iTween.Hash("position", boxesInitPos, "time", 0.5f, "isLocal", true, "easetype", iTween.EaseType.easeOutCubic));
		Invoke("UnlockOnly", 0.5f);
	}
	
	/// <summary>
	/// Only tweens the boxes away; it neither deactivates the pane nor removes Back.
	/// </summary>
	public void SlideOutToRight () {
		iTween.MoveTo(boxes, iTween.Hash("position", new Vector3 (1800f, boxes.transform.localPosition.y, boxes.transform.localPosition.z), "time", 0.5f, "isLocal", true, "easetype", iTween.EaseType.easeInCubic));
	}
	
	/// <summary>
	/// Leaves to the left and deactivates after the 0.5 s tween, but installs no back handler in
	/// place of Back.
	/// </summary>
	public void SlideOutFromUpBar () {
		MenuController.backEvent -= Back;
		iTween.MoveTo(boxes, iTween.Hash("position", new Vector3 (-1800f, boxes.transform.localPosition.y, boxes.transform.localPosition.z), "time", 0.5f, "isLocal", true, "easetype", iTween.EaseType.easeInCubic));
		Invoke("Deactivate", 0.5f);
	}
	
	public void SlideOut () {
		iTween.MoveTo(boxes, iTween.Hash("position", new Vector3 (1000f, boxes.transform.localPosition.y, boxes.transform.localPosition.z), "time", 0.5f, "isLocal", true, "easetype", iTween.EaseType.easeInCubic));
	}
	
	private void Deactivate () {
		gameObject.SetActive(false);
	}
	
	private void UnlockOnly () {
		TouchLock.instance.ToggleLock(false);
	}
	
	private void SlideSeasonSelect () {
		SeasonSelectPane.instance.SlideFromBack();
	}
	
	private void Back () {
		// Unsubscribes first, so a second back press does not run this again.
		MenuController.backEvent -= Back;
		SlideOut();
		Invoke("Deactivate", 0.5f);
		
		switch (prevScr) {
			case PreviousActiveScreen.SeasonSelect:
			SeasonSelectPane.instance.gameObject.SetActive(true);
			// The 0.35 s delay starts the returning pane's slide while the options slide-out, 0.5
			// s, is still running.
			Invoke("SlideSeasonSelect", 0.35f);
			break;
			
			case PreviousActiveScreen.StageSelect:
			MenuController.instance.Invoke("SlideStagePane", 0.35f);
			break;
			
			case PreviousActiveScreen.CarSelect:
			CarSelectPaneNew.instance.Invoke("SlideIn", 0.35f);
			break;
		}
		
		MenuController.instance.StopBackEvents();
		// Reinstalls the back handler recorded when options opened.
		MenuController.backEvent += nextBackAction;
	}
	
	public enum PreviousActiveScreen { SeasonSelect, StageSelect, CarSelect, Shop, Garage }
}
