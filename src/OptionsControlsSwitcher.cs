/*
 * Marks the chosen steering mode on the options page from Options.SteeringWithGyro. It toggles the
 * three selection markers and sets the shader's _Amp to 1 on the chosen option's renderers and to
 * 2 on the others. Refresh runs each time the page is enabled and after either choice writes the
 * option.
 */
using UnityEngine;

public class OptionsControlsSwitcher : MonoBehaviour
{
	public GameObject tiltSelect, swipeRightSelect, swipeLeftSelect;
	public Renderer tiltRenderer, swipeRightRenderer, swipeLeftRenderer; 

	private void OnEnable ()
	{
		Refresh ();
	}
	
	void Refresh ()
	{
		if (!Options.SteeringWithGyro) {
			tiltSelect.SetActive (true);
			swipeRightSelect.SetActive (false);
			swipeLeftSelect.SetActive (false);

			tiltRenderer.material.SetFloat ("_Amp", 1f);
			swipeRightRenderer.material.SetFloat ("_Amp", 2f);
			swipeLeftRenderer.material.SetFloat ("_Amp", 2f);
		} else {
			tiltSelect.SetActive (false);
			swipeRightSelect.SetActive (true);
			swipeLeftSelect.SetActive (true);			

			tiltRenderer.material.SetFloat ("_Amp", 2f);
			swipeRightRenderer.material.SetFloat ("_Amp", 1f);
			swipeLeftRenderer.material.SetFloat ("_Amp", 1f);
		}
	}

	void SwipeChosenAction ()
	{
		Options.SteeringWithGyro = false;
		Refresh ();
	}

	void TiltChosenAction ()
	{
		Options.SteeringWithGyro = true;
		Refresh ();
	}
}
