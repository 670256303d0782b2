/*
 * Base menu pane whose visibility is its GameObject's active state. Subclasses may override each
 * step.
 */
using UnityEngine;

public class Pane : MonoBehaviour
{
	
	public virtual void Toggle (bool enable)
	{
		this.gameObject.SetActive(enable);
	}
	
	public virtual bool IsActive()
	{
		return this.gameObject.activeSelf;
	}

	public virtual void CancelButtonAction ()
	{
	}

}
