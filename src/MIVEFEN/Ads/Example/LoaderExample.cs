/*
 * Drives the startup order for ads and shows a debug GUI. It creates and initialises the manager
 * and waits one second. It then marks the scene loaded and polls until ready. It may show the
 * entry interstitial and wait for it to close, then marks the loader finished. OnGUI reflects the
 * stage through the loaderFinished and entryShowing flags.
 */
using System.Collections;
using UnityEngine;

namespace MIVEFEN.Ads.Example {
    public class LoaderExample:MonoBehaviour {

		bool loaderFinished;
		bool entryShowing;
		
		IEnumerator Start() {

			AdManagerBase<AdManagerExample>.Create();
			AdManagerBase<AdManagerExample>.Instance.Init();

			yield return new WaitForSeconds(1);
			
			AdManagerBase<AdManagerExample>.Instance.MarkSceneLoaded();

            while(!AdManagerBase<AdManagerExample>.Instance.IsReady()) {
                yield return null;
            }
            
			if (AdManagerBase<AdManagerExample>.Instance.CanShowEntry()) {
                // The handler is attached before the show attempt so a close that fires quickly is
                // not missed. It is detached again if nothing was shown.
                AdManagerBase<AdManagerExample>.InterstitialClosedEvent += EntryClosed;
				bool shownEntry = AdManagerBase<AdManagerExample>.Instance.TryShowEntry(); 
                if (!shownEntry) {
                    AdManagerBase<AdManagerExample>.InterstitialClosedEvent -= EntryClosed;
                } else {
                    entryShowing = true ;
                    // The handler clears entryShowing to end this loop. So can the force-close
                    // button in OnGUI, which leaves the handler attached until the event fires.
                    while (entryShowing) {
                        yield return null;
                    }
                }
			}
			
			AdManagerBase<AdManagerExample>.Instance.MarkLoaderFinished();
			loaderFinished = true ;
        }

        void EntryClosed() {
            // The handler unsubscribes itself, so a later interstitial close will not run it
            // again.
            AdManagerBase<AdManagerExample>.InterstitialClosedEvent -= EntryClosed;
			entryShowing = false ;
        }

        /// <summary>
        /// Only one of three panels shows. The controls panel appears after loading, the entry
        /// panel while an entry ad is open, and a waiting message otherwise.
        /// </summary>
        void OnGUI() {
			if (loaderFinished) {
				GUILayout.Box("Games: " + AdManagerBase<AdManagerExample>.Instance.gameCounter);

				if (GUILayout.Button("Add game")) {
					AdManagerBase<AdManagerExample>.Instance.GameFinished();
				}

				GUILayout.Box("Can show game: " + AdManagerBase<AdManagerExample>.Instance.CanShowIngame());

				if (GUILayout.Button("Try show game")) {
					AdManagerBase<AdManagerExample>.Instance.TryShowIngame();
				}

				GUILayout.Box("Can show video: " + AdManagerBase<AdManagerExample>.Instance.IsRewardedVideoCached());

				if (GUILayout.Button("Try show video")) {
					AdManagerBase<AdManagerExample>.Instance.TryShowRewardedVideo();
				}

			} else if (entryShowing) {

				GUILayout.Box("Showing entry");

				if (GUILayout.Button("Force close entry")) {
					entryShowing = false;
				}

			} else {
				GUILayout.Box("Waiting for entry");
			}
        }
    }
}
