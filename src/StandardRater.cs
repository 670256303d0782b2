/*
 * Supplies the rater base with a session count kept in PlayerPrefs and a game count kept only in
 * memory. It shows the UI rater window when the base asks.
 */
using UnityEngine;

public class StandardRater : MIVEFEN.Rater.Standard.StandardRaterBase<StandardRater> {
	readonly string sessionKey = "SessionCount";
	int sessionCount;
	int gameCount;

	bool initialized;

	public override void Init () {
		if (!initialized) {
			sessionCount = PlayerPrefs.GetInt (sessionKey, 0);
			initialized = true;
		}
		// Counts are passed as lambdas, so the base sees later increments without Init being
		// called again.
		Init(() => sessionCount, () => gameCount, () => 0, () => 0, () => true, () => {
			ShowRaterWindow ();
		});
	}
	public void IncrementSessionCount() {
		sessionCount++;
		PlayerPrefs.SetInt (sessionKey, sessionCount);
	}

	public void IncrementGameCount() {
		gameCount++;
	}

	void ShowRaterWindow() {
		if (UIControl.instance != null) {
			if (UIControl.instance.raterWindow != null) {
				UIControl.instance.raterWindow.SetActive (true);
			}
		}
	}
	public bool Show() {
		return Show("show_apprater_1");
	}
}
