/*
 * Handles a tap on the loader. It fades every colored renderer under Loader.instance over
 * SeasonSelectPane.moveTime, then after the same delay hides the loader and starts either the
 * tutorial race or the countdown.
 */
using UnityEngine;

public class LoaderClose : MonoBehaviour {
	void OnMouseDown () {
		// one tap starts the game: the loader takes no more until it is offered again
		Loader.instance.boxCollider.enabled = false;
		FadeOut();
	}

	void FadeOut () {
		Renderer[] renderers = Loader.instance.GetComponentsInChildren<Renderer>();
		for (int i = 0; i < renderers.Length; i++) {
			if (renderers[i].sharedMaterial.HasProperty("_Color")) {
				iTween.FadeTo(renderers[i].gameObject, iTween.Hash("alpha", 0f, "time", SeasonSelectPane.moveTime));
			}
		}
		if (PlayerData.trainingRaces > 0) {
			// Invoke takes the method names as strings, so renaming either target breaks these
			// calls.
			Invoke("StartTutorial", SeasonSelectPane.moveTime);
		}
		else {
			Invoke("DisableLoaderAndStartGame", SeasonSelectPane.moveTime);
		}
	}
	void StartTutorial () {
		Loader.instance.gameObject.SetActive(false);
		GameController.instance.StartRaceWithDelay();
	}
	
	void DisableLoaderAndStartGame () {
		Loader.instance.gameObject.SetActive(false);
		GameController.instance.StartCountdown();
	}
}
