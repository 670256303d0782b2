/*
 * Scrolls an arrow material, mirroring it horizontally on reversed tracks and stepping its texture
 * offset every 0.33 seconds.
 */
using UnityEngine;

public class CountryTrackArrows : MonoBehaviour 
{
	public Material arrows;

	Vector2 offset;
	int step = 0;
	int maxSteps = 3;

	void Start()
	{
		//find direction
		arrows.mainTextureScale = new Vector2(GameController.instance.track.isReverse ? -1 : 1, 1);
		
		offset = arrows.mainTextureOffset;
		
		this.InvokeRepeating(StepArrowOffset, 0.2f, 0.33f);
	}
	
	void StepArrowOffset()
	{
		step++;
		
		if(step >= maxSteps)
			step = 0;
		
		// step cycles 1, 2, 0, which gives offsets 0.667, 0.333 and 1.
		offset.x = 1 - (float)step/maxSteps;
		
		arrows.mainTextureOffset = offset;
	}
}
