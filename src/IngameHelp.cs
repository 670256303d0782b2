/*
 * Each time the help object is enabled, shows either the tilt steering hint with its background or
 * the swipe hint, following the current gyro steering option.
 */
using UnityEngine;

public class IngameHelp : MonoBehaviour
{
	public GameObject steerTilt;
	public GameObject steerTiltBG;
	public GameObject steerSwipe;
	public GameObject swipeHandbrakeObject;
	public GameObject swipeHandbrakeText;
	public GameObject tiltHandbrakeObject;
	public GameObject tiltHandbrakeText;

	private void OnEnable()
	{
		// The option is read again on every enable, so a changed setting shows the next time help
		// appears.
		if (Options.SteeringWithGyro)
		{
			this.steerTilt.SetActive(true);
			this.steerTiltBG.SetActive(true);
			this.steerSwipe.SetActive(false);
		}
		else
		{
			this.steerTilt.SetActive(false);
			this.steerTiltBG.SetActive(false);
			this.steerSwipe.SetActive(true);
		}
	}
}
