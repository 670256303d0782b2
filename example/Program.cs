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
			Launch(prefs);
			Console.WriteLine("== second launch");
			Launch(prefs);
			return Host.Errors.Count == 0 ? 0 : 1;
		}

		static void Launch(string prefs) {
			Host.Start(prefs);
			Scenes.Register();
			Host.Log = (kind, message) => Console.WriteLine(kind + ": " + message);
			Host.LevelLoaded = level => Console.WriteLine("level loaded: " + level);
			Host.TextChanged = (text, value) => Console.WriteLine("text " + text.name + ": " + value);
			Host.LoadScene("Loader");
			Host.Run(10);
		}
	}
}
