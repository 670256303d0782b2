/*
 * Shows a stat as a row of segments. With progress 0.5 and 5 bars, floor(2.5) = 2 segments are
 * active and 3 are hidden.
 */
using UnityEngine;

public class StatBars : MonoBehaviour
{
	public GameObject[] bars;
	private bool initialized;

	public void SetProgress (float progress)
	{
		var times = Mathf.FloorToInt (progress * bars.Length);
		for (int i=0; i<times; i++) {
			bars [i].SetActive (true);
		}
		for (int i=times; i<bars.Length; i++) {
			bars [i].SetActive (false);
		}
	}
}
