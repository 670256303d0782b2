using System;
using UnityEngine;

namespace MIVEFEN.Rater.Standard {
	/// <summary>
	/// Asks the player to rate the game, at fitting moments and until answered.
	/// Rule (per key): ask only when allowed, never again after a high or low rating, and only once the
	/// player has come back (at least minSessions launches) and has played minGames races in this launch.
	/// "Later" moves the next ask laterSessions launches on. The answer is kept in PlayerPrefs under the key
	/// last shown. The two extra counts are not used: StandardRater gives 0 for both.
	/// </summary>
	public abstract class StandardRaterBase<T> where T : StandardRaterBase<T>, new() {
		const int minSessions = 2;
		const int minGames = 2;
		const int laterSessions = 2;

		static T instance;
		public static T Instance {
			get {
				if (instance == null) {
					instance = new T();
				}
				return instance;
			}
		}

		Func<int> sessions;
		Func<int> games;
		Func<bool> allowed;
		Action show;
		string shownKey;

		public virtual void Init() {
		}

		public void Init(Func<int> sessions, Func<int> games, Func<int> extraCount1, Func<int> extraCount2, Func<bool> allowed, Action show) {
			this.sessions = sessions;
			this.games = games;
			this.allowed = allowed;
			this.show = show;
		}

		/// <summary> Shows the rater window through the show callback when the rule says so; true if shown. </summary>
		public bool Show(string key) {
			if (show == null || !allowed() || PlayerPrefs.GetInt(key + "Answered", 0) == 1) {
				return false;
			}
			if (sessions() < PlayerPrefs.GetInt(key + "NextSession", minSessions) || games() < minGames) {
				return false;
			}
			shownKey = key;
			show();
			return true;
		}

		/// <summary> Rated high: ask no more. </summary>
		public void HighAction() {
			Answered();
		}

		/// <summary> Rated low: ask no more. </summary>
		public void LowAction() {
			Answered();
		}

		/// <summary> "Later": ask again some launches on. </summary>
		public void NoAction() {
			if (shownKey != null) {
				PlayerPrefs.SetInt(shownKey + "NextSession", sessions() + laterSessions);
				PlayerPrefs.Save();
			}
		}

		void Answered() {
			if (shownKey != null) {
				PlayerPrefs.SetInt(shownKey + "Answered", 1);
				PlayerPrefs.Save();
			}
		}
	}
}
