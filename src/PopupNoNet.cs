/*
 * Its continue action sets a static flag, hides the popup and goes on to load the race through
 * MenuController. Cancel and escape only hide it.
 */
using UnityEngine;

public class PopupNoNet : MonoBehaviour, IEscapeBackable {

	/// <summary>
	/// Static, so it stays set after the popup and the menu are gone.
	/// </summary>
	public static bool hasBeenIgnored = false;
	
	void CancelAction()
	{
		this.gameObject.SetActive(false);
	}
	
	void ContinueAction()
	{
		hasBeenIgnored = true;
		this.gameObject.SetActive(false);
		MenuController.instance.ContinueFromTrackSelect();
	}
	
	
	void OnEnable()
	{
		EscapeButtonHandler.Register(this);
	}
	
	void OnDisable()
	{
		EscapeButtonHandler.Deregister(this);
	}
	
	public void EscapeButtonAction()
	{
		CancelAction();
	}
}
