/*
 * Hides the popup on Close or Escape, re-enables any MTouchSCamController found and unregisters
 * from the escape handler.
 */
using UnityEngine;
using Beebyte.Obfuscator;

public class ResultPopup : MonoBehaviour, IEscapeBackable {
	
	public TextMesh goldAmount;

	public void Close () {
		gameObject.SetActive(false);
		if(FindObjectOfType<MTouchSCamController>() != null)
			FindObjectOfType<MTouchSCamController>().enabled = true;
		EscapeButtonHandler.Deregister(this);
	}

	public void EscapeButtonAction()
	{
		Close();
	}

}
