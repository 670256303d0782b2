/*
 * Holds process-wide game state and runs startup. Init loads player data, options, names and
 * stats, starts analytics, reads the cup and gold counters from PlayerPrefs and starts the rater's
 * session count. LateInit creates the store, notifications and escape-button handling. Each of the
 * two runs its body once, guarded by its own flag. The counter changers clamp at zero, refresh the
 * top bar if one exists and write both counters back.
 */
using UnityEngine;

public static class Global {
    public static bool startRecordingOnLoad = true;
    
	public static RaceData raceData;
	public static bool forceBuiltinCarSetups;
	
	static bool initialized;
	static bool lateInitialized;
	
	public static bool isCurrTrackReversed;
	
	public static GameModeController.GameMode gameMode;
	
	public static CarModel playerCarModel;
    
    public static int cupCount;
    public static int goldCount;

    /// <summary>
    /// A change that would go below zero stops at 0, so 3 gold minus 5 leaves 0. The bar is updated
    /// only when its instance exists, so this also works before that UI is loaded.
    /// </summary>
    public static void ChangeGoldCount(int changeVal){
        goldCount += changeVal;
        if(goldCount < 0){
            goldCount = 0;
        }
        if(BarUpController.instance != null){
            BarUpController.instance.UpdateStats();
        }
        SaveStats();
    }

    public static void ChangeCupCount(int changeVal){
        cupCount += changeVal;
        if(cupCount < 0){
            cupCount = 0;
        }
        if(BarUpController.instance != null){
            BarUpController.instance.UpdateStats();
        }
        SaveStats();
    }
    
    /// <summary>
    /// Runs its body once per process. A second call skips everything, including the rater's
    /// session count increment.
    /// </summary>
    public static void Init() {
        if (!initialized) {
            PlayerData.Load();
            Options.Load();
            NameManager.Init();
            PlayerStats.Load();

            AnalyticsManager.Init();

			initialized = true;
            
            InitStats();
            
            MIVEFEN.Rater.Standard.StandardRaterBase<StandardRater>.Instance.Init();
            MIVEFEN.Rater.Standard.StandardRaterBase<StandardRater>.Instance.IncrementSessionCount();
        }
    }
    
    /// <summary>
    /// Both counters are written under fixed keys, which InitStats reads back with 0 as the
    /// default.
    /// </summary>
    public static void SaveStats(){
        PlayerPrefs.SetInt("CupCount", cupCount);
        PlayerPrefs.SetInt("GoldCount", goldCount);
    }
    private static void InitStats(){
        cupCount = PlayerPrefs.GetInt("CupCount", 0);
        goldCount = PlayerPrefs.GetInt("GoldCount", 0);
    }
    
    public static void LateInit() {
        if (!lateInitialized) {
            StoreManager.Create();
            
            Notifications.Set();
        
            EscapeButtonHandler.Init();
            
            lateInitialized = true;
        }
    }
}
