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
			bool first = Launch(prefs, () => GameController.instance != null && GameController.instance.raceStarted, "the race has started")
				&& DriveLap() && Host.Errors.Count == 0;
			Console.WriteLine("== second launch");
			bool second = Launch(prefs, () => Loader.loaderDone && !TouchLock.instance.gameObject.activeSelf, "the season screen is in")
				&& Host.Errors.Count == 0;
			return first && second ? 0 : 1;
		}

		// one start of the game: the loader scene, frames until the privacy policy shows and is closed, then
		// frames until the screen the player waits for
		static bool Launch(string prefs, Func<bool> shown, string what) {
			Host.Start(prefs);
			Scenes.Register();
			Host.Log = (kind, message) => Console.WriteLine(kind + ": " + message);
			Host.LevelLoaded = level => Console.WriteLine("level loaded: " + level);
			Host.TextChanged = (text, value) => {
				// a readout that changes every frame (the race clock) is printed once a second
				bool everyFrame = text == lastText && Time.frameCount <= lastTextFrame + 1;
				lastText = text;
				lastTextFrame = Time.frameCount;
				if (everyFrame && Time.realtimeSinceStartup < lastTextTime + 1f) {
					return;
				}
				lastTextTime = Time.realtimeSinceStartup;
				Console.WriteLine("text " + text.name + ": " + value.Replace("\n", " "));
			};
			shownProgress = -1f;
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

		// the player drives the tutorial's lap: the engine's physics tells each checkpoint, from the start line
		// round to it again, that the player's car went through it
		static bool DriveLap() {
			Collider car = GameController.instance.cars[0].GetComponentInChildren<CarCollider>().collider;
			TrackCheckpoint[] checkpoints = TrackController.instance.checkpoints;
			GameObject help = GameController.instance.helpController.underlay;
			for (int i = 0; i <= checkpoints.Length; i++) {
				// a stretch of road; a help screen that shows on the way is tapped away
				if (Run(() => help.activeInHierarchy, 300)) {
					Console.WriteLine("help shown: the player taps it away");
					Host.Click(help);
				}
				Host.TriggerEnter(checkpoints[i % checkpoints.Length].collider, car);
			}
			GameObject results = GameController.instance.ui.raceFinishedOverlay.gameObject;
			bool done = Run(() => results.activeInHierarchy);
			Console.WriteLine(done ? "the tutorial race is finished: the results show" : "stopped: the tutorial race did not finish");
			return done;
		}

		static float shownProgress, lastTextTime;
		static TextMesh lastText;
		static int lastTextFrame;

		// runs frames until the condition holds (at most a minute of play), printing the loading bar as it moves
		static bool Run(Func<bool> until, int maxFrames = 3600) {
			return Host.RunUntil(() => {
				LoadingBar bar = Loader.instance != null ? Loader.instance.bar : null;
				if (bar != null && bar.tf.localScale.x != shownProgress) {
					shownProgress = bar.tf.localScale.x;
					Console.WriteLine("loading bar: " + Mathf.RoundToInt(shownProgress * 100f) + "%");
				}
				return until();
			}, maxFrames);
		}
	}
}
