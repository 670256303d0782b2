/*
 * Switches the options screen between its sound and controls sub-pages. The shown page gets the
 * highlight colour and the on checkbox; the other gets a black label, the off checkbox and is
 * hidden.
 */
using UnityEngine;

public class OptionsPageSwitcher : MonoBehaviour
{		
	public Material checkboxOnMat;
	public Material checkboxOffMat;

	private Color selectedTextColor;

	public TextMesh soundPageLabel;
	public Renderer soundPageCheckbox;
	public GameObject soundPage;
	
	public TextMesh controlsPageLabel;
	public Renderer controlsPageCheckbox;
	public GameObject controlsPage;
	
	void Awake ()
	{
		// The sound label's scene colour is kept as the highlight colour. It must be read before a
		// switch overwrites it. The controls page is shown first.
		selectedTextColor = soundPageLabel.color;
		SwitchToControlsPage ();
	}
	
	void SwitchToSoundPage ()
	{
		soundPageLabel.color = selectedTextColor;
		soundPageCheckbox.material = checkboxOnMat;
		soundPage.SetActive (true);
		
		controlsPageLabel.color = Color.black;
		controlsPageCheckbox.material = checkboxOffMat;
		controlsPage.SetActive (false);
	}
	
	void SwitchToControlsPage ()
	{
		controlsPageLabel.color = selectedTextColor;
		controlsPageCheckbox.material = checkboxOnMat;
		controlsPage.SetActive (true);
		
		soundPageLabel.color = Color.black;
		soundPageCheckbox.material = checkboxOffMat;
		soundPage.SetActive (false);
	}
}
