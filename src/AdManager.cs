/*
 * Wraps the ad base class for this game. Init reads the stored ad preference, registers the three
 * ad unit ids and hooks the base class's interstitial close, video load and video close events. A
 * rewarded video mutes audio and freezes time before it shows, and OnVideoClosed undoes that and
 * grants gold when the video was watched. Each interstitial request takes a callback, which runs
 * at once when no ad is shown, or is stored in onAdClose and run by InterstitialClosed when the ad
 * closes.
 */
using UnityEngine;
using MIVEFEN.Ads;

public class AdManager : AdManagerBase<AdManager>
{
	private float timePassed;
	private bool once;
	private float timeLimit = 5f;

	public static string entryInterstitial = "YOUR_ENTRY_INTERSTITIAL_AD_UNIT_ID";
	public static string gameInterstitial = "YOUR_GAME_INTERSTITIAL_AD_UNIT_ID";
	public static string interstitialId;
	public static string rewardedVideo = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";

	public static float entryInterstitialDelay;
	public static float inGameInterstitialDelay = 1.3f;
	public static float interstitialDelay;

	public static bool adsDisabled;
	private float timeInterstitialLimit = 3f;
	private bool locked;

	private void Awake()
	{

	}

	public void Init()
	{
		DontDestroyOnLoad(gameObject);

		// A stored value of 1 under this key turns interstitials off for the session;
		// PlayRewardedVideo does not check this flag.
		if (PlayerPrefs.GetInt("AdsEnabled", 0) == 1)
			adsDisabled = true;

		Init(entryInterstitial, gameInterstitial, rewardedVideo);
		InterstitialClosedEvent += InterstitialClosed;

		RewardedVideoLoadedEvent += OnVideoLoaded;
		RewardedVideoClosedEvent += OnVideoClosed;
		RatingAndroid.SetCallbackName(gameObject.name);
	}

	private void InterstitialClosed()
	{
		if (onAdClose != null)
			onAdClose.Invoke();
	}

	private void OnVideoClosed(bool rewarded)
	{
		// If we earned something
		if (rewarded)
		{
			// The reward is fixed. Scene index 1 shows the menu thanks popup; any other scene
			// shows the in-game popup and switches off camera touch control.
			int goldAmount = 500;
			
			if (Application.loadedLevel == 1)
			{
				MainSettings.instance.thanksObj.GetComponent<ResultPopup>().goldAmount.text = "" + goldAmount;
				MainSettings.instance.thanksObj.SetActive(true);
			}
			else
			{
				AdColonyInstantVideo.instance.inGameResultPopup.GetComponent<ResultPopup>().goldAmount.text = "" + goldAmount;
				AdColonyInstantVideo.instance.inGameResultPopup.SetActive(true);
				FindObjectOfType<MTouchSCamController>().enabled = false;
			}
			
			Global.ChangeGoldCount(goldAmount);
		}

		// Restores the volumes saved by PlayRewardedVideo and unpauses. This runs with false when
		// the video could not start.
		Options.MusicVolume = musicVol;
		Options.SoundVolume = soundVol;
		
		Time.timeScale = 1;
		
		AdColonyInstantVideo.instance.SetHasAd(false);
		AdColonyInstantVideo.instance.Hide(true);
	}

	private void OnVideoLoaded()
	{
		AdColonyInstantVideo.instance.SetHasAd(true);
	}
	

	float musicVol;
	float soundVol;
	public void PlayRewardedVideo() // We want to play a video, we pause the game
	{
		musicVol = Options.MusicVolume;
		soundVol = Options.SoundVolume;
		Options.MusicVolume = 0;
		Options.SoundVolume = 0;
		
		Time.timeScale = 0;

		// If the device is offline or the show fails, the mute and pause are undone at once and no
		// reward is given.
		if (Application.internetReachability == NetworkReachability.NotReachable || !TryShowRewardedVideo())
		{
			OnVideoClosed(false);
		}
	}

	private System.Action onAdClose;

	public void ShowInterstitialAfterDelay(System.Action onClose)
	{
		if (!adsDisabled && IsGameInterstitialCached())
		{
			if (MenuController.isTrialRace && !Loader.instance.gameObject.activeSelf)
			{
				if (onClose != null)
					onClose();
				return;
			}
			
			// Stored before the show attempt so InterstitialClosed can run it when the ad closes.
			onAdClose = onClose;
			if (!TryShowGameInterstitial())
			{
				if (onClose != null)
					onClose();
			} else
			{
				shownInLastGame = true;
			}
		}
		else
		{
			if(onClose != null)
				onClose();
		}
	}

	private bool shownInLastGame;
	public void EnteredMenu(System.Action onClose)
	{
		if (!adsDisabled)
		{
			// If a game interstitial was shown since the last menu entry, none is shown now.
			// Clearing the flag lets the next menu entry show one again.
			if (shownInLastGame)
			{
				shownInLastGame = false;
				if (onClose != null)
					onClose();
			} else
			if (Application.internetReachability != NetworkReachability.NotReachable && IsGameInterstitialCached())
			{
				ShowInterstitialAfterDelay(onClose);
			}
			else
			{
				if(onClose != null)
					onClose();
			}
		}
		else
		{
			if(onClose != null)
				onClose();
		}
	}

	public bool IsEntryInterstitialCached()
	{
		return Application.internetReachability != NetworkReachability.NotReachable && base.IsEntryInterstitialCached();
	}

	public bool TryShowEntry(System.Action onClose)
	{
		onAdClose = onClose;
		return !adsDisabled && IsEntryInterstitialCached() && TryShowEntryInterstitial();
	}
}
