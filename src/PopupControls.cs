/*
 * Lets the player pick swipe or tilt steering. Either choice sets Options.SteeringWithGyro and
 * goes on to MenuController.ControlsChosen, while cancel or escape goes to ControlsCancelled.
 * Escape is registered only while the popup is enabled.
 */
using UnityEngine;

public class PopupControls : MonoBehaviour, IEscapeBackable {

	public void Toggle(bool enable)
	{
		this.gameObject.SetActive(enable);
	}

	public bool IsActive()
	{
		return gameObject.activeSelf;
	}

	void SwipeAction()
	{
		Options.SteeringWithGyro = false;
		Continue();
	}
	
	void TiltAction()
	{
		Options.SteeringWithGyro = true;
		Continue();
	}

	void Continue()
	{
		MenuController.instance.ControlsChosen();
	}
	
	
	void OnEnable()
	{
		EscapeButtonHandler.Register(this);
	}
	
	void OnDisable()
	{
		EscapeButtonHandler.Deregister(this);
	}
	
	void CancelAction()
	{
		MenuController.instance.ControlsCancelled();
	}
	
	public void EscapeButtonAction()
	{
		CancelAction();
	}
}
