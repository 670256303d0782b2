/*
 * Runs the startup sequence. It initializes shop, ads and global data, counts launches, then loads
 * the Main scene asynchronously while filling a progress bar. After loading, a player with
 * training races left goes straight to the tutorial. Other players wait up to five seconds for an
 * entry interstitial, must close the privacy policy and may see that ad, and then AfterCache fades
 * the loader out and reveals season selection. The object survives scene loads and serves as a
 * static instance for the loading planes and fades.
 */
using UnityEngine;
using System.Collections;
using MIVEFEN.Other.Info;
using MIVEFEN.Ads;





public class Loader : MonoBehaviour, IEscapeBackable {

	private float loadingAnimationTime = 0.350f;
	private float adLoadTimeout = 5f;

	public GameObject cam;
	public GameObject spinner;
	public GameObject[] loaderObjects;
	public GameObject loadingPlanes;
	public GameObject gameLoadingLabelsParent;
	public GameObject[] gameLoadingLabels;
	public GameObject tutorial;
	public GameObject beforeTutorialLabel;
	public GameObject afterTutorialLabel;
	private float angle;

	public LoadingBar bar;
	public GameObject tapToContinue;

	public BoxCollider boxCollider;

	public bool loaderLoaded;

	public static int launchCount;

	public static Loader instance = null;

	public PrivacyPolicy privacyPolicy;
	public bool privacyClosed;

	public static bool loaderDone;

	private void Awake() {
		ShopController.Init();
		AdManager.Instance.Init();

		// The launch count is kept in PlayerPrefs and goes up by one each time this object wakes.
		launchCount = PlayerPrefs.GetInt("LaunchCnt", 0);
		launchCount++;
		PlayerPrefs.SetInt("LaunchCnt", launchCount);

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		instance = this;
		bar.Init();
		bar.SetProgress(0.10f);
		Global.Init();
		bar.SetProgress(0.20f);
		DontDestroyOnLoad(gameObject);

		// While training races remain, the count is pinned to 1 and the tutorial labels are shown.
		if (PlayerData.trainingRaces > 0) {
			launchCount = 1;
			PlayerPrefs.SetInt("LaunchCnt", launchCount);
			PrepareForTutorial();
		}

		DontDestroyOnLoad(privacyPolicy.gameObject);
		// The close event only sets a flag, which WaitForInterstitialCache polls.
		PrivacyPolicy.onClosed += HandleonClosed;

		EscapeButtonHandler.Register(this);
	}

	private void HandleonClosed(bool obj) {
		privacyClosed = true;
	}

	private void Start() {
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		this.StartCoroutine(Load);
	}

	private IEnumerator Load() {
		//wait for main menu to load
		AsyncOperation asyncOp = Application.LoadLevelAsync("Main");
		while (!asyncOp.isDone) {
			// Maps scene progress from 0 to 1 onto the bar range 0.2 to 0.8. For example, progress
			// 0.5 gives 0.5 × 0.6 + 0.2 = 0.5.
			bar.SetProgress(asyncOp.progress * 0.6f + 0.2f);
			yield return null;
		}

		///remove loader camera
		Destroy(cam.GetComponent<AudioListener>());

		// Players with training races skip the ad and privacy step entirely.
		if (PlayerData.trainingRaces > 0) {
			AfterCache();
		} else {
			yield return this.StartCoroutine(WaitForInterstitialCache);
		}
	}

	private IEnumerator WaitForInterstitialCache() {
		float timeout = adLoadTimeout;

		// Waits only when online and not premium. The wait ends when the ad is cached or
		// adLoadTimeout runs out.
		if (Device.IsConnected() && !PlayerData.premiumVersion) {
			while (!AdManager.Instance.IsEntryInterstitialCached() && timeout > 0) {
				timeout -= Time.deltaTime;
				// The bar goes from 0.8 at the start to 1.0 at timeout. After 2.5 of the 5
				// seconds, it shows 1 − 0.5 × 0.2 = 0.9.
				bar.SetProgress(1f - (timeout / adLoadTimeout) * 0.20f);
				yield return null;
			}
		}

		privacyPolicy.gameObject.SetActive(true);
		while (!privacyClosed) {
			yield return null;
		}

		// AfterCache runs either as the ad's completion callback or directly when no entry ad is
		// shown.
		if (!AdManager.Instance.TryShowEntry(AfterCache)) {
			AfterCache();
		}
	}

	public void EscapeButtonAction() {
		// Back only closes the privacy dialog. It does nothing once that dialog is hidden.
		if (privacyPolicy.gameObject.activeSelf) {
			privacyPolicy.Close();
		}
	}

	private void AfterCache() {
		if (PlayerData.trainingRaces > 0) {
			TutorialLoadStart();
			loaderLoaded = true;
		}
		else {
			SeasonSelectPane.instance.FadeIn();
			HideLoader();
			SlideOut();
			loadingPlanes.SetActive(false);
		}

		// Escape handling passes from the loader to the menu controller once loading ends.
		EscapeButtonHandler.Deregister(this);
		EscapeButtonHandler.Register(MenuController.instance);

		loaderDone = true;
		if (PlayerData.trainingRaces <= 0 && privacyPolicy != null) {
			Destroy(privacyPolicy.gameObject);
		}

		AdManager.Instance.MarkLoaderFinished();
	}

	public void PrepareForTutorial() {
		tutorial.SetActive(true);
		beforeTutorialLabel.SetActive(true);
	}

	void TutorialLoadStart() {
		MenuController.instance.TutorialStart();
	}

	public void TutorialLoaded() {
		HideLoader();
		instance.gameObject.SetActive(false);
		GameController.instance.StartRaceWithDelay();
	}

	public void ResetLoadingPlanes() {
		Renderer[] renderers = loadingPlanes.GetComponentsInChildren<Renderer>();
		for (int i = 0; i < renderers.Length; i++) {
			// Makes every colored plane fully transparent, except Overlay-tagged ones, keeping
			// their RGB so ShowLoadingPlanes can fade them back in. Reading .material gives each
			// renderer its own material instance.
			if (renderers[i].sharedMaterial.HasProperty("_Color") && !renderers[i].gameObject.tag.Equals("Overlay")) {
				renderers[i].material.color = new Color(renderers[i].material.color.r, renderers[i].material.color.g, renderers[i].material.color.b, 0f);
			}
		}
	}

	void HideLoader() {
		for (int i = 0; i < loaderObjects.Length; i++) {
			iTween.FadeTo(loaderObjects[i], iTween.Hash("alpha", 0f, "time", loadingAnimationTime));
		}
	}

	public void ShowLoader() {
		for (int i = 0; i < loaderObjects.Length; i++) {
			iTween.FadeTo(loaderObjects[i], iTween.Hash("alpha", 1f, "time", loadingAnimationTime));
		}
	}

	public void RestartFadeIn(bool instantShowPlanes) {
		ShowLoadingPlanes(0, instantShowPlanes);
		PrizeCondition.instance.Show();
	}

	public void ShowLoadingPlanes(float time, bool instantShowPlanes) {
		// A zero time without instant display becomes half of SeasonSelectPane.moveTime. A zero
		// time with instant display stays zero.
		if (time == 0f && !instantShowPlanes) {
			time = SeasonSelectPane.moveTime / 2f;
		}

		tapToContinue.SetActive(false);
		loadingPlanes.SetActive(true);
		Renderer[] renderers = loadingPlanes.GetComponentsInChildren<Renderer>();
		for (int i = 0; i < renderers.Length; i++) {
			if (renderers[i].sharedMaterial.HasProperty("_Color")) {
				// Overlay-tagged planes stop at partial opacity, and all other colored planes
				// become opaque.
				if (renderers[i].gameObject.tag.Equals("Overlay")) {
					iTween.FadeTo(renderers[i].gameObject, iTween.Hash("alpha", 0.7490196f, "time", time));
				}
				else {
					iTween.FadeTo(renderers[i].gameObject, iTween.Hash("alpha", 1f, "time", time));
				}
			}
		}
	}

	void SlideOut() {
		// Slides the spinner to local x of -640. When the slide ends, iTween calls SlideInMain by
		// name, so this string must match that method's name.
		iTween.MoveTo(spinner, iTween.Hash("position", new Vector3(-640f, spinner.transform.localPosition.y, spinner.transform.localPosition.z), "time", loadingAnimationTime, "isLocal", true, "easetype", iTween.EaseType.easeInCubic, "oncompletetarget", gameObject, "oncomplete", "SlideInMain"));
	}

	void SlideInMain() {
		SeasonSelectPane.instance.SlideIn(false);
		// The loader object is deactivated only after the slide completes.
		loaderLoaded = true;
		instance.gameObject.SetActive(false);
	}
}
