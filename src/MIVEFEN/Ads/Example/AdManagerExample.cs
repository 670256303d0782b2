/*
 * Applies pacing rules on top of the base ad manager. An entry interstitial is awaited for at most
 * about five seconds after scene load. An in-game interstitial is allowed only after a number of
 * finished games.
 */
using MIVEFEN.Ads;
using UnityEngine;
using System.Collections;

namespace MIVEFEN.Ads.Example {
    public class AdManagerExample:AdManagerBase<AdManagerExample> {

        public int gameCounter ;

		int gameCounterToShowAd = 3;
		float snrTime = 5f;
		float waitedTime;

		string interstitialId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		string rewardedId = "YOUR_REWARDED_AD_UNIT_ID";

        public AdManagerExample() {
        }
       
		public void Init() {
			// The interstitial id is passed as both of the first two arguments, with the rewarded
			// id last.
			Init(interstitialId, interstitialId, rewardedId);
        }
		
		public void MarkSceneLoaded() {
			waitedTime = 0f ;
			// Starts by name, so StopCoroutine with the same string can stop it.
			StartCoroutine("WaitForInterstitialLoad");
		}

		IEnumerator WaitForInterstitialLoad() {
			while (!IsReady()) {
				// Time only accumulates while this coroutine runs, so IsReady's timeout depends on
				// MarkSceneLoaded having been called.
				waitedTime += Time.deltaTime;
				yield return null;
			}
		}

		public bool IsReady() {
			// Ready when ads are off, when more than 5 seconds have been waited, or when the entry
			// ad is cached.
			return !AdsEnabled || waitedTime > snrTime || IsEntryInterstitialCached();
		}

		public void GameFinished() {
			gameCounter ++;
		}

		public bool CanShowIngame() {
			return gameCounter >= gameCounterToShowAd && AdsEnabled && IsGameInterstitialCached();
		}

		public bool TryShowIngame() {
			if (CanShowIngame()) {
				bool success = TryShowGameInterstitial();
				if (success) {
					// The counter resets only on a successful show. With the default threshold of
					// 3, three finished games allow one ad, then three more are needed.
					gameCounter = 0 ;
				}
				return success;
			}
			return false;
		}
		
		public bool CanShowEntry() {
			return AdsEnabled && IsEntryInterstitialCached();
		}
		
		public bool TryShowEntry() {
			return CanShowEntry() && TryShowEntryInterstitial();
		}
    }
}
