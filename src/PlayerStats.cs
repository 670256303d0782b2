/*
 * Counts races per track direction and per car and skin, plus a recorded top speed, and persists
 * them under one SecurePrefs key. The stored string has three ';'-separated parts. The first is
 * the track counts joined by '.'. The second is one '.'-joined skin-count list per car, with cars
 * separated by ','. The third is the max speed. Load parses that layout and falls back to Reset,
 * which creates zeroed arrays for 6 tracks and for 6 cars by 4 skins and saves them at once.
 */
using System.Text;
using UnityEngine;

public static class PlayerStats {
	const string prefsKey = "PlayerStats";
	
    const int carNum = 6;
    const int carColorNum = 4;
    const int trackNum = 6;
    
    public static int[] timesRacedOnTracks;
    public static int[][] timesRacedWithCars;
    
    public static int maxSpeed;
    
    public static void Load() {
        try {
            string dataToParse = SecurePrefs.GetString(prefsKey);
            // An empty string throws on purpose so it reaches Reset through the catch.
            if (dataToParse != string.Empty) {
                string[] portions = dataToParse.Split(';');
                
                timesRacedOnTracks = Helper.ParseStringToIntArray(portions[0], '.');
                // Only the track array is padded to 6 entries; the car arrays keep whatever
                // lengths were stored.
                if (timesRacedOnTracks.Length < trackNum) {
                    System.Array.Resize(ref timesRacedOnTracks, trackNum);
                }
                
                string[] timesRacedCar = portions[1].Split(',');
                timesRacedWithCars = new int[timesRacedCar.Length][];
                for (int i = 0; i < timesRacedCar.Length; i++) {
                    timesRacedWithCars[i] = Helper.ParseStringToIntArray(timesRacedCar[i], '.');
                }
                
                maxSpeed = int.Parse(portions[2]);
            } else {
                throw new System.Exception("No data");
            }
        } catch (System.Exception) {
            Reset();
        }
    }

    public static void Save() {
        StringBuilder sb = new StringBuilder();
        sb.AppendCollection(timesRacedOnTracks, '.').Append(';');
        foreach (var entry in timesRacedWithCars) {
            sb.AppendCollection(entry, '.').Append(',');
        }
        // The loop leaves a ',' after the last car entry, and RemoveLast is called on the builder
        // before the ';' separator goes in.
        sb.RemoveLast().Append(';');
        sb.Append(maxSpeed);
        SecurePrefs.SetString(prefsKey, sb.ToString());        
    }

    private static void Reset() {
        timesRacedOnTracks = new int[trackNum];
        timesRacedWithCars = new int[carNum][];
        for (int i = 0; i < carNum; i++) {
            timesRacedWithCars[i] = new int[carColorNum];
        }
        Save();
    }
    
    /// <summary>
    /// Maps each track and direction to its slot: Monza 0 forward and 2 reversed, Canyon 1 and 3,
    /// Country 4 and 5. Tracks outside the switch, such as Desert or Test, keep index 0 and count
    /// as forward Monza. City shares Monza's value.
    /// </summary>
    public static void AddTrackCompletion(TrackInfo.Track track, bool isReverse, float bestLapTime) {
        int trackIndex = 0;
        
        switch (track) {
            case TrackInfo.Track.Monza:
                trackIndex = isReverse ? 2 : 0;
                break;
            case TrackInfo.Track.Canyon:
                trackIndex = isReverse ? 3 : 1;
                break;
            case TrackInfo.Track.Country:
                trackIndex = isReverse ? 5 : 4;
                break;
        }
        
        ++timesRacedOnTracks[trackIndex];
        CheckForTrackAchiev();
    }
    
    /// <summary>
    /// achievWasChecked ends true only when every track slot has at least one race.
    /// </summary>
    private static void CheckForTrackAchiev() {
        bool achievWasChecked = true;
        foreach (int entry in timesRacedOnTracks) {
            if (entry == 0) achievWasChecked = false;
        }
        
    }
	
    /// <summary>
    /// Only the six models in the switch have their own row. Any other model, such as FordFiesta,
    /// counts toward row 0 with Blaze. skin indexes the car's inner array, which has 4 entries
    /// after Reset, so it must be 0..3 there.
    /// </summary>
    public static void AddCarCompletion(CarModel model, int skin) {
        int carIndex = 0;
        
        switch (model) {
            case CarModel.Blaze:
                carIndex = 0;
                break;
            case CarModel.Bullet:
                carIndex = 1;
                break;
            case CarModel.R18:
                carIndex = 2;
                break;
            case CarModel.Sunstorm:
                carIndex = 3;
                break;
            case CarModel.Tsunami:
                carIndex = 4;
                break;
            case CarModel.Vice:
                carIndex = 5;
                break;
        }
        
        ++timesRacedWithCars[carIndex][skin];
        CheckForCarAchievs();
    }
    
    /// <summary>
    /// For each car, hasNonZeroValue records that some skin was raced and hasNoZeroValue that every
    /// skin was. achievWasChecked ends true when every car was raced at least once, and
    /// achievWasFullChecked when every skin of every car was.
    /// </summary>
    private static void CheckForCarAchievs()  {
        bool achievWasChecked = true;
        bool achievWasFullChecked = true;
        foreach (var entry in timesRacedWithCars) {
            bool hasNonZeroValue = false;
            bool hasNoZeroValue = true;
            foreach (int timesRaced in entry) {
                if (timesRaced != 0) hasNonZeroValue = true;
                else          hasNoZeroValue = false;
            }
            if (!hasNoZeroValue) achievWasFullChecked = false;
            if (!hasNonZeroValue)    achievWasChecked = false;
        }
        
    }
    
    /// <summary>
    /// Replaces the value without comparing it to the old one and without saving.
    /// </summary>
    public static void SetNewMaxSpeed(int speed) {
        maxSpeed = speed;
    }
}
