using UnityEngine;

/// <summary>
/// Holds recording sets for each track, in normal and reversed direction.
/// </summary>
public class RecordingManager : MonoBehaviour {
	public static RecordingManager instance;

	public TrackRecordings monzaNormalRecordings;
	public TrackRecordings monzaRevRecordings;
	public TrackRecordings canyonNormalRecordings;
	public TrackRecordings canyonRevRecordings;
	public TrackRecordings countryNormalRecordings;
	public TrackRecordings countryRevRecordings;

	public static void Init ()
		{
		// Spawns the prefab under the persistent anchor. Init must run before instance is used.
		instance = CreationHelper.SpawnLocal<RecordingManager>("Recordings/RecordingManager", PersistentAnchor.Get());
	}

	/// <summary>
	/// Picks the set for the current race's track and direction, then asks it for a random
	/// recording for the given car model.
	/// </summary>
	public string GetRandomForCurrentTrack (CarModel model) {
		var tInfo = Global.raceData.trackInfo;
		TrackRecordings recordings = null;
		switch (tInfo.track) {
			case TrackInfo.Track.Monza:
				recordings = tInfo.reversed ? monzaRevRecordings : monzaNormalRecordings;
				break;
			case TrackInfo.Track.Canyon:
				recordings = tInfo.reversed ? canyonRevRecordings : canyonNormalRecordings;
				break;
			case TrackInfo.Track.Country:
				recordings = tInfo.reversed ? countryRevRecordings : countryNormalRecordings;
				break;
		}
		// An unmatched track or an unassigned set field gives an empty string rather than a
		// recording.
		if (recordings == null)
			{
				return string.Empty;
			}
		return recordings.GetRandomForCar(model);
	}
}
