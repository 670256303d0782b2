// Stand-in for the MIVEFEN ads SDK base (AdManagerBase<T>) over the ad network: no network here, nothing is cached, no ad shows.
using System;
using UnityEngine;

namespace MIVEFEN.Ads {
	public abstract class AdManagerBase<T> : MonoBehaviour where T : AdManagerBase<T> {
		static T instance;

		public static event Action InterstitialClosedEvent;
		public static event Action RewardedVideoLoadedEvent;
		public static event Action<bool> RewardedVideoClosedEvent;

		// Made on first use, on its own object kept across level loads.
		public static T Instance {
			get {
				if (instance == null) {
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					instance = go.AddComponent<T>();
				}
				return instance;
			}
		}

		public static T Create() {
			return Instance;
		}

		// The game keeps "ads off" in the PlayerPrefs key "AdsEnabled" = 1 (ShopController.DisableAds, AdManager.Init).
		public bool AdsEnabled {
			get { return PlayerPrefs.GetInt("AdsEnabled", 0) != 1; }
		}

		// The ad unit ids would go to the ad network; there is none here.
		protected void Init(string entryInterstitial, string gameInterstitial, string rewardedVideo) { }

		public bool IsEntryInterstitialCached() { return false; }
		public bool IsGameInterstitialCached() { return false; }
		public bool IsRewardedVideoCached() { return false; }

		public bool TryShowEntryInterstitial() { return false; }
		public bool TryShowGameInterstitial() { return false; }
		public bool TryShowRewardedVideo() { return false; }

		// The network would hold entry ads back until the loader is done; there is no network here.
		public void MarkLoaderFinished() { }
	}
}
