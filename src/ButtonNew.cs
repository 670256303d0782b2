/*
 * A click on the collider calls methodToCall on control by name, with no delay.
 */
using UnityEngine;

public class ButtonNew : MonoBehaviour
{
	public MonoBehaviour control;
	public string methodToCall;
	
	void OnMouseDown()
	{
		control.Invoke(methodToCall,0.0f);
	}
}
