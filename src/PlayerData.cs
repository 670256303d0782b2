/*
 * Stores the player's profile in static fields: nickname, last car, per-car skin choices, premium
 * flag, training race count and game-service login. It serializes them as one semicolon-separated
 * string under a single SecurePrefs key. Each mutator calls Save, which rebuilds the whole string.
 * Load parses the string back by position and, on missing or malformed data, falls back to Reset's
 * defaults. Car and track unlock checks always return true.
 */
using UnityEngine;

public static class PlayerData {
	const bool defaultPremiumState = false;
	
	const string prefsKey = "Player";
	
    public static string name;
    
    public static int lastPlayedCarNum;
    public static int[] lastPlayerCarSkinNums;

	public static bool premiumVersion;

	public static int trainingRaces;

	public static bool loggedWithGameService;

	public static event EventExtensions.EventDelegate PremiumUnlockedEvent;

	public static bool IsCarUnlocked(int carNum) {        
		return true;
    }

    public static bool IsTrackUnlocked(int trackNum) {              
		return true;
    }

    public static void SetNick(string newNick) {
        name = newNick;
        Save();
    }
	
	/// <summary>
	/// Field order is name, last car, skin list, premium bit, name again, training races, login
	/// bit. Load reads them at positions 0..6, so reordering here needs the same change there.
	/// </summary>
	public static void Save() {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append(name).Append(';');
        sb.Append(lastPlayedCarNum).Append(';');
        sb.AppendCollection(lastPlayerCarSkinNums).Append(';');
		sb.Append(premiumVersion.ToBit()).Append(';');
        sb.Append(name).Append(';');
		sb.Append(trainingRaces).Append(';');
		sb.Append(loggedWithGameService.ToBit());

        SecurePrefs.SetString(prefsKey, sb.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// An empty or missing string is turned into an exception so it takes the same Reset path as
    /// any parse failure. Reset sets defaults in memory but does not save them.
    /// </summary>
    public static void Load() {
        try {
            string dataToParse = SecurePrefs.GetString(prefsKey);
            if (!string.IsNullOrEmpty(dataToParse)) {
                string[] portions = dataToParse.Split(';');
                name = portions[0];
                lastPlayedCarNum = int.Parse(portions[1]);
                lastPlayerCarSkinNums = Helper.ParseStringToIntArray(portions[2]);
                // Resizing pads the skin list with zeros up to 15 entries or cuts it down to 15,
                // the array size Reset creates.
                System.Array.Resize(ref lastPlayerCarSkinNums, 15);
                premiumVersion = int.Parse(portions[3]) == 1;
                // Position 4 holds the second copy of the name and overwrites the value just read
                // from position 0.
                name  = portions[4];
				trainingRaces = int.Parse(portions[5]);
				loggedWithGameService = int.Parse(portions[6]) == 1;
            } else {
                throw new System.Exception("No data");
            }
        } catch (System.Exception) {
            Reset();
        }
    }

    /// <summary>
    /// Saves before firing the event, so listeners see the premium flag already persisted.
    /// </summary>
    public static void PremiumBought() {
        premiumVersion = true;
        Save();
		PremiumUnlockedEvent.Fire();
    }

	/// <summary>
	/// Saves only on the first change to logged in; repeated calls write nothing.
	/// </summary>
	public static void LoggedWithGameService() {
		if (!loggedWithGameService) {
			loggedWithGameService = true;
			Save();
		}
	}

    private static void Reset() {
        name = "You";
        lastPlayedCarNum = 0;
        lastPlayerCarSkinNums = new int[15];
		premiumVersion = defaultPremiumState;
		trainingRaces = 1;
		loggedWithGameService = false;
	}
}
