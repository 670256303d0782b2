/*
 * Keeps a static reference, set by Init from MenuController's Awake, so that Show and Hide can
 * toggle the popup from static code. Both do nothing before Init. While enabled, it closes itself
 * on escape.
 */
using UnityEngine;

public class PopupGPS : MonoBehaviour, IEscapeBackable {

	static PopupGPS instance; 
	
	public void Init()
	{
		instance = this;
	}
	
	public static void Show()
	{
		if (instance) {
			instance.gameObject.SetActive(true);	
		}
	}
	
	public static void Hide()
	{
		if (instance) {
			instance.gameObject.SetActive(false);	
		}
	}
	
	void CancelAction()
	{
		this.gameObject.SetActive(false);
	}
	
	void ContinueAction()
	{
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
