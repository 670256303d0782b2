/*
 * A touchable skin swatch: it plays the button sound, then applies and records skinNum.
 */
using UnityEngine;

public class CarSkinButton : Touchable {
	public CarSelectPane control;
	public int skinNum;

	public override void OnTouchDown () {
		AudioControl.instance.Play(SoundType.Button);
		control.ChangeSkinAction(skinNum);
	}
}
