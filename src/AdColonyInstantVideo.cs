using UnityEngine;

/// <summary>
/// The "video for gold" button. It shows while the screen allows it (SetCanShow) and a rewarded video
/// is ready (SetHasAd, or the CheckVideo poll asking the ad layer); a tap plays the video.
/// </summary>
public class AdColonyInstantVideo : MonoBehaviour {
	public static AdColonyInstantVideo instance;

	public GameObject inGameResultPopup;

	const float checkInterval = 1f;
	const float fadeTime = 0.3f;

	bool canShow;
	bool hasAd;
	bool shown;

	void Awake() {
		instance = this;
		Hide(true);
	}

	public void SetCanShow(bool canShow) {
		this.canShow = canShow;
		if (canShow) {
			CancelInvoke("CheckVideo");
			InvokeRepeating("CheckVideo", 0f, checkInterval);
		} else {
			Hide(false);
		}
	}

	public void SetHasAd(bool hasAd) {
		this.hasAd = hasAd;
		if (canShow && hasAd) {
			Show();
		} else {
			Hide(false);
		}
	}

	void CheckVideo() {
		SetHasAd(AdManager.Instance.IsRewardedVideoCached());
	}

	void Show() {
		if (shown) {
			return;
		}
		shown = true;
		iTween.Stop(gameObject);
		gameObject.SetActive(true);
		iTween.FadeTo(gameObject, 1f, fadeTime);
	}

	/// <summary> Hides the button at once, or fading out when not instant. </summary>
	public void Hide(bool instant) {
		if (!shown && !instant) {
			return;
		}
		shown = false;
		iTween.Stop(gameObject);
		if (instant || !gameObject.activeSelf) {
			gameObject.SetActive(false);
		} else {
			iTween.FadeTo(gameObject, iTween.Hash("alpha", 0f, "time", fadeTime, "oncomplete", "Deactivate"));
		}
	}

	void Deactivate() {
		gameObject.SetActive(false);
	}

	void OnMouseDown() {
		AdManager.Instance.PlayRewardedVideo();
	}
}
