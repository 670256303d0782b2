/*
 * Manages a full-screen loading overlay through a static instance. FadeIn enables it, fades from
 * transparent black to black and then from black to white, starts the dot animation and a hint,
 * and only then runs the stored callback. FadeOut fades from white to clear and disables the
 * overlay. During a trial race a tap on it starts the race. Separate methods show a post-race hint
 * by swapping materials and attaching a Button that closes it.
 */
using UnityEngine;
using System.Collections;
using System;

public class LoadingOverlay : MonoBehaviour {

	public static LoadingOverlay instance;
	/// <summary>
	/// Static, so a second FadeIn before the first finishes replaces the callback that will run.
	/// </summary>
	private static Action actionAfterFade;

	private Material mat;

	public bool enabledAtStart;

	public GameObject hint;
	public GameObject hintTutorial;
	public GameObject hintTutorialPostRace;

	public GameObject[] dots;
	int visibleDotCount;
	
	public Renderer loadingRenderer;
	public Collider loadingCollider;

	public GameController gameController;

	void Awake () {
		instance = this;
		mat = loadingRenderer.material;
		// enabledAtStart decides whether the overlay covers the screen and takes taps from the
		// first frame.
		loadingRenderer.enabled = enabledAtStart;
		loadingCollider.enabled = enabledAtStart;
	}

	public static void FadeIn (Action actionAfter) {
		actionAfterFade = actionAfter;
		instance.FadeInInstance();
	}

	public void FadeInInstance () {
		loadingRenderer.enabled = true;
		loadingCollider.enabled = true;
		this.StartCoroutine(FadeInBlack);
	}

	public static void FadeOut () {
		instance.FadeOutInstance();
	}

	public void FadeOutInstance () {
		this.StartCoroutine(FadeOutColor);
	}

	IEnumerator FadeInBlack () {
		float fadeTime = 0.300f;
		mat.color = new Color(0, 0, 0, 0);
		yield return null;
		float time = fadeTime;
		// Time counts down from 0.3 seconds and alpha is 1 − time/0.3, so 0.15 seconds in gives
		// 0.5. The loop exits before reaching 1, so alpha is then set to 1 explicitly.
		while ((time -= Time.deltaTime) >= 0) {
			mat.SetAlpha(1 - time / fadeTime);
			yield return null;
		}
		mat.SetAlpha(1);
		yield return this.StartCoroutine(FadeInColor);
		// Runs only after the color fade finishes, so the caller's action sees a fully white
		// overlay.
		actionAfterFade();
	}

	IEnumerator FadeInColor () {
		float fadeTime = 0.300f;
		float time = fadeTime;
		while ((time -= Time.deltaTime) >= 0) {
			mat.color = Color.Lerp(Color.white, Color.black, time / fadeTime);
			yield return null;
		}
		mat.color = Color.white;
		// The dot animation starts only when dots are assigned, and FadeOutColor cancels it.
		if (dots != null && dots.Length > 0)
			this.ReinvokeRepeating(AnimDots, 0.1f, 0.5f);

		// Players with training races left get the tutorial hint instead of the normal one.
		if (PlayerData.trainingRaces > 0) {
			if (hintTutorial != null) {
				hintTutorial.SetActive(true);
			}
		}
		else if (hint != null) {
			hint.SetActive(true);
		}
		yield return null;
	}

	IEnumerator FadeOutColor () {
		float fadeTime = 0.300f;
		mat.color = Color.white;
		Color clearWhite = new Color(1, 1, 1, 0);
		float time = fadeTime;
		while ((time -= Time.deltaTime) >= 0) {
			mat.color = Color.Lerp(Color.white, clearWhite, (1 - time / fadeTime));
			yield return null;
		}
		loadingRenderer.enabled = false;
		loadingCollider.enabled = false;
		this.CancelInvoke(AnimDots);
	}

	void AnimDots () {
		visibleDotCount++;
		// Cycles the visible count: with three dots, it shows 1, 2, 3, then 0, and repeats.
		if (visibleDotCount > dots.Length) {
			visibleDotCount = 0;
		}
		for (int i = 0; i < visibleDotCount; i++) {
			dots[i].SetActive(true);
		}
		for (int i = visibleDotCount; i < dots.Length; i++) {
			dots[i].SetActive(false);
		}
	}

	void OnMouseDown () {
		// Taps are acted on only during a trial race.
		if (!MenuController.isTrialRace)
			return;

		FadeOut();
		GetComponent<BoxCollider>().enabled = false;
		if (instance.hintTutorial != null)
			instance.hintTutorial.SetActive(false);
		gameController.StartRaceWithDelay();
		// EnableCol reverses these steps: it turns the collider and hint back on, applies
		// loaderMat and blocks pause.
		EscapeButtonHandler.canShowPause = true;
	}

	public static void EnableCol () {
		instance.GetComponent<BoxCollider>().enabled = true;
		if (instance.hintTutorial != null)
			instance.hintTutorial.SetActive(true);
		instance.GetComponent<MeshRenderer>().material = instance.loaderMat;
		EscapeButtonHandler.canShowPause = false;
	}

	public void EnablePostTrialRaceHint () {
		if (instance.hintTutorialPostRace != null) {
			instance.hintTutorialPostRace.SetActive(true);
		}
	}

	public void EnablePostTrialRaceHintMenu () {
		loadingCollider.enabled = true;
		if (instance.hintTutorialPostRace != null) {
			instance.hintTutorialPostRace.SetActive(true);
		}
		loadingRenderer.enabled = true;
		loadingRenderer.material = instance.loaderMat;
		// The added Button calls ClosePostTrialRaceHint by name, and that method destroys the
		// Button again, so the two must be used as a pair.
		loadingCollider.gameObject.AddComponent<Button>().control = this;
		loadingCollider.gameObject.GetComponent<Button>().methodToCall = "ClosePostTrialRaceHint";
		EscapeButtonHandler.canShowPause = false;
	}

	public void ClosePostTrialRaceHint () {
		FadeOut();
		instance.hintTutorialPostRace.SetActive(false);
		// Restores the material that loaderMat replaced.
		loadingRenderer.material = instance.originalLoaderMat;
		loadingRenderer.enabled = false;
		Destroy(loadingCollider.gameObject.GetComponent<Button>());
		EscapeButtonHandler.canShowPause = true;
	}

	public Material loaderMat;
	public Material originalLoaderMat;
}
