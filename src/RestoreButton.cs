using UnityEngine;

public class RestoreButton : ButtonWithSound
{
	void Start ()
	{
		// easy way to hide button in ios7+ platforms that don't support restore
		if (!StoreManager.CanRestore()) {
			this.gameObject.SetActive(false);
		}
	}
}
