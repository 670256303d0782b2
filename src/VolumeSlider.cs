/*
 * Music or sound volume slider. Start reads the stored volume. Dragging turns the pointer's x into
 * a volume from 0 to 1, stores it in Options, moves the indicator and resizes the bar to match.
 */
using UnityEngine;

public class VolumeSlider : Touchable
{
	public bool isMusic;
	
	public float startX, endX;
	float length;
	
	float currentVolume;
	private Transform indicator;
	
	public Camera mainCam;
	
	Material barMat;
	public Transform bar;
	private Vector3 initialBarScale, currentBarScale;

	void Awake ()
	{
		indicator = this.transform;
		barMat = bar.renderer.material;
		currentBarScale = initialBarScale = bar.localScale;

		length = endX - startX;
	}

	void Start ()
	{
		currentVolume = isMusic ? Options.MusicVolume : Options.SoundVolume;
		SetIndicatorForCurrentVolume();
	}

	void SetIndicatorForCurrentVolume()
	{
		// The indicator's x is startX + volume * length. With startX -1, endX 1 and volume 0.25 it
		// sits at -0.5, and the bar's x scale and texture scale drop to a quarter.
		indicator.SetLocalPositionX ( currentVolume*length + startX );
		
		currentBarScale.x = initialBarScale.x * currentVolume;
		bar.localScale = currentBarScale;
		barMat.mainTextureScale = new Vector2(currentVolume, 1);
	}
	
	void ChangeVolume(float vol)
	{
		currentVolume = vol;
		if (isMusic) {
			Options.MusicVolume = currentVolume;
		} else {
			Options.SoundVolume = currentVolume;
		}
	}
	
	public override void OnTouchDrag ()
	{
		var input = mainCam.ScreenToWorldPoint(Input.mousePosition);
		
		// The pointer x is shifted by a fixed offset and measured from startX. Clamp01 keeps the
		// volume between 0 and 1 when the drag runs past either end.
		var volume = Mathf.Clamp01((input.x - 2369.64f - startX)/length);
		
		ChangeVolume(volume);
		SetIndicatorForCurrentVolume();
	}

	public override void OnTouchUp ()
	{
	}  
	
}
