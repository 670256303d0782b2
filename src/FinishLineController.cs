/*
 * Moves the finish line to a fixed local position when Domination mode starts.
 */
using UnityEngine;

public class FinishLineController : MonoBehaviour
{
	void Start () {
		if(Global.gameMode == GameModeController.GameMode.Domination)
		{
			gameObject.transform.localPosition = new Vector3(-537.9615f, 13.2504f, 18.3199f);
		}
	}
	
}
