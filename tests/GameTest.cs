using System;
using System.IO;
using UnityEngine;
using Xunit;

// the engine stand-in is one process-wide engine: tests run one after the other
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a fresh start of the game with its own saved data (a PlayerPrefs file that begins empty);
/// Relaunch starts again on the same saved data, as a player's next launch does.
/// </summary>
public abstract class GameTest : IDisposable {
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");

	protected GameTest() {
		// a device as it comes, kept over its launches: no network, the tilt sensors level
		Host.Reachability = NetworkReachability.NotReachable;
		Host.SupportsAccelerometer = true;
		Host.SupportsGyroscope = false;
		Host.Acceleration = Host.Gravity = new Vector3(0f, 0f, -1f);
		Relaunch();
	}

	protected void Relaunch() {
		Host.Start(prefsFile);
		Example.Scenes.Register();
	}

	public void Dispose() {
		if (Host.Errors.Count > 0) {
			throw new Exception("the game logged errors: " + string.Join("\n", Host.Errors));
		}
		File.Delete(prefsFile);
	}
}
