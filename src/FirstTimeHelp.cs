/*
 * Once any training race is recorded, waits three seconds, then blinks this object on and off
 * until it stays hidden.
 */
using UnityEngine;
public class FirstTimeHelp : MonoBehaviour
{
	private int blinkTimes;
	public void Init()
	{
		if (PlayerData.trainingRaces > 0)
		{
			this.Invoke(this.Blink, 3f);
		}
	}
	private void Blink()
	{
		if (base.gameObject.activeSelf)
		{
			base.gameObject.SetActive(false);
			// Checks 0 through 6 reschedule; the eighth hide stops, so the object ends up hidden.
			if (this.blinkTimes++ < 6)
			{
				this.Invoke(this.Blink, 0.5f);
			}
		}
		else
		{
			base.gameObject.SetActive(true);
			this.Invoke(this.Blink, 1f);
		}
	}
}
