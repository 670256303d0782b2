/*
 * A Button that also plays its chosen sound through AudioControl on touch down.
 */
using UnityEngine;

public class ButtonWithSound : Button
{
	public SoundType type;

	public override void OnTouchDown ()
	{
		base.OnTouchDown ();
		AudioControl.instance.Play(type);
	}
}
