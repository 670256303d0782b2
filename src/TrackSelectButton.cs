/*
 * Plays the button sound and passes its track number to the track select pane on touch.
 */
using UnityEngine;

public class TrackSelectButton : Touchable
{
	public TrackSelectPane control;
	public int trackNum;

	public override void OnTouchDown ()
	{
		AudioControl.instance.Play(SoundType.Button);
		control.TrackSelectAction(trackNum);
	}
	
}
