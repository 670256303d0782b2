using UnityEngine;

// The AI's speed limits for the track being raced, as flat triples (fromPathIdx, toPathIdx, maxSpeed)
// in the order AICar meets them; maxSpeed is in AICar's units (twice km/h). The same limits serve
// every car model: AICar scales them by the skill modifier.
public class AISpeedLimitsSelector : MonoBehaviour {
	// Monza (City), normal direction: the table AICar starts with; the lap starts at path point 341,
	// by the track's start buoy (TrackController: 342).
	static readonly int[] monza = {341, 364, 250, 365, 374, 150, 375, 400, 300, 401, 475, 350, 476, 488, 150, 489, 513, 300, 514, 525, 200, 526, 547, 300, 548, 556, 200, 0, 80, 300, 81, 107, 120, 108, 187, 300, 188, 240, 200, 241, 340, 350};
	// A track with no table of its own: one limit for the whole lap.
	static readonly int[] wholeLap = {0, int.MaxValue, 300};

	public int[] SelectNormalSpeedLimitsArray(Car car) {
		return Global.raceData.trackInfo.track == TrackInfo.Track.Monza ? monza : wholeLap;
	}

	// The same stretches driven the other way: the triples in reverse order, from and to swapped.
	public int[] SelectReversedSpeedLimitsArray(Car car) {
		int[] normal = SelectNormalSpeedLimitsArray(car);
		int[] reversed = new int[normal.Length];
		for (int i = 0; i < normal.Length; i += 3) {
			int j = normal.Length - 3 - i;
			reversed[j] = normal[i + 1];
			reversed[j + 1] = normal[i];
			reversed[j + 2] = normal[i + 2];
		}
		return reversed;
	}
}
