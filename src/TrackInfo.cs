/// <summary>
/// Describes which track a race uses, its direction and its time of day. Converts between the track
/// enum and the scene name, the recordings folder name and the leaderboard name. Unknown scene
/// names map to Monza.
/// </summary>
public class TrackInfo {
    /// <summary>
    /// City is an alias with Monza's value, so every switch here treats it as Monza.
    /// </summary>
    public enum Track { Monza, Canyon, Country, Desert, Test, City = Monza }
    
    public Track track;
    public bool reversed;
    
	public bool isDay;
    
	/// <summary>
	/// Лучшее время круга в миллисекундах. Заменяет количество кругов при установке.
	/// </summary>
	public int lapOverride = -1;
	public int additionalParam;
    
    public TrackInfo(Track track, bool reversed = false, bool isDay = false) {
        this.track = track;
		this.reversed = reversed;
		this.isDay = isDay;
    }
    
    /// <summary>
    /// The name must match a scene name exactly; anything else becomes Monza.
    /// </summary>
    public TrackInfo(string trackName, bool reversed = false, bool isDay = false) {
        this.track = LevelNameToTrack(trackName);
        this.reversed = reversed;
		this.isDay = isDay;
	}
    
    /// <summary>
    /// The inverse of LevelNameToTrack for the five tracks.
    /// </summary>
    public string GetTrackLevelName() {
        switch(track) {
            case Track.Monza: return "Monza Track";
            case Track.Canyon: return "Canyon Track";
            case Track.Country: return "Country Track";
            case Track.Desert: return "Desert";
            case Track.Test: return "Test Track";
            default: return "Monza Track";
        }
    }
    
    public Track LevelNameToTrack(string trackName) {
        switch(trackName) {
            case "Monza Track": return Track.Monza;
            case "Canyon Track": return Track.Canyon;
            case "Country Track": return Track.Country;
            case "Desert": return Track.Desert;
            case "Test Track": return Track.Test;
            default: return Track.Monza;
        }
    }

    /// <summary>
    /// For example, reversed Canyon gives "CanyonRev" and forward Country gives "CountryNor".
    /// </summary>
    public string GetRecordingsFolderName() {
        return track.ToString() + (reversed ? "Rev" : "Nor");
    }
    
    /// <summary>
    /// Only Monza, Canyon and Country have leaderboard names, each with a separate name for the
    /// reversed direction. Desert and Test return an empty string.
    /// </summary>
    public string ToLeaderboardName() {
        string result = string.Empty;
        switch (track) {
                case Track.Monza:
                    result = !reversed ? "monza" : "aznom";
                    break;
                case Track.Canyon:
                    result = !reversed ? "canyon" : "ravine";
                    break;
                case Track.Country:
                    result = !reversed ? "country" : "highway";
                    break;
            }
        return result;
    }
}
