// The start: does the engine's part and no more. It loads the first scene, runs frames, prints what the
// game shows, and taps where a player would. Run twice over the same saved data: the first launch and
// the next one.
using System;
using System.IO;
using UnityEngine;

namespace Example {
	public static class Program {
		public static int Main(string[] args) {
			string prefs = Path.Combine(Path.GetTempPath(), "racing-example-prefs.json");
			File.Delete(prefs);
			Console.WriteLine("== first launch");
			bool done = Launch(prefs, () => GameController.instance != null && GameController.instance.raceStarted, "the race has started");
			Console.WriteLine("== second launch");
			done &= Launch(prefs, () => Loader.loaderDone && !TouchLock.instance.gameObject.activeSelf, "the season screen is in");
			return done && Host.Errors.Count == 0 ? 0 : 1;
		}

		// one start of the game: the loader scene, frames until the privacy policy shows and is closed, then
		// frames until the screen the player waits for
		static bool Launch(string prefs, Func<bool> shown, string what) {
			Host.Start(prefs);
			Scenes.Register();
			Host.Log = (kind, message) => Console.WriteLine(kind + ": " + message);
			Host.LevelLoaded = level => Console.WriteLine("level loaded: " + level);
			Host.TextChanged = (text, value) => Console.WriteLine("text " + text.name + ": " + value.Replace("\n", " "));
			Host.LoadScene("Loader");
			PrivacyPolicy policy = Loader.instance.privacyPolicy;
			if (Run(() => policy.gameObject.activeInHierarchy)) {
				Console.WriteLine("privacy policy shown: the player closes it");
				Host.Click(policy.GetComponentInChildren<ButtonNew>().gameObject);
			}
			bool done = Run(shown);
			Console.WriteLine(done ? what : "stopped: " + what + " did not happen");
			return done;
		}

		// runs frames until the condition holds (at most a minute of play), printing the loading bar as it moves
		static bool Run(Func<bool> until) {
			float shownProgress = -1f;
			return Host.RunUntil(() => {
				LoadingBar bar = Loader.instance != null ? Loader.instance.bar : null;
				if (bar != null && bar.tf.localScale.x != shownProgress) {
					shownProgress = bar.tf.localScale.x;
					Console.WriteLine("loading bar: " + Mathf.RoundToInt(shownProgress * 100f) + "%");
				}
				return until();
			}, 3600);
		}
	}
}
