/*
 * Keeps music volume, sound volume and the gyro steering choice in static fields backed by
 * PlayerPrefs. A property setter does nothing when the value is unchanged. Otherwise it stores the
 * value, persists all three settings and fires the matching change event. Load reads them back
 * with clamping and defaults.
 */
using UnityEngine;

public static class Options {
	const string musicVolumePrefsKey = "OptionsMusicVol";
	const string soundVolumePrefsKey = "OptionsSoundVol";
	const string steeringMethodPrefsKey = "SteeringMethod";
	
	static float musicVolume = 0.75f;
	static float soundVolume = 0.75f;
	
	static bool steeringWithGyro;
	
	public static event EventExtensions.EventDelegate SteeringMethodChangedEvent;
	public static event EventExtensions.EventDelegate MusicVolumeChanged;
	public static event EventExtensions.EventDelegate SoundVolumeChanged;
    
    public static float MusicVolume {
		get {
			return musicVolume;
		}
		set {
			if (musicVolume != value) {
				musicVolume = value;
				Save();
				MusicVolumeChanged.Fire();
			}
		}
	}
	      
    public static float SoundVolume { 
		get {
			return soundVolume;
		}
		set {
			if (soundVolume != value) {
				soundVolume = value;
				Save();
				SoundVolumeChanged.Fire();
			}
		}
	}
		
	public static bool SteeringWithGyro {
		get {
			return steeringWithGyro;
		}
		// Unlike the volume setters, this fires the event before saving, so listeners run before
		// the new choice is written.
		set {
			if (steeringWithGyro != value) {
				steeringWithGyro = value;
                SteeringMethodChangedEvent.Fire();
				Save();
			}
		}
	}
	      
    /// <summary>
    /// Writes all three settings whichever one changed, then calls PlayerPrefs.Save to write them
    /// to disk.
    /// </summary>
    public static void Save() {
        PlayerPrefs.SetFloat(musicVolumePrefsKey, musicVolume);
        PlayerPrefs.SetFloat(soundVolumePrefsKey, soundVolume);
		PlayerPrefs.SetInt(steeringMethodPrefsKey, steeringWithGyro.ToBit());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Volumes are clamped to 0..1, so a stored 1.4 loads as 1. Gyro steering is on only when the
    /// stored value is 1 (the default) and the device reports a gyroscope or accelerometer. If
    /// reading throws, all three fall back to defaults with gyro on.
    /// </summary>
    public static void Load() {
        try {
            musicVolume = Mathf.Clamp01(PlayerPrefs.GetFloat(musicVolumePrefsKey, 0.75f));
            soundVolume = Mathf.Clamp01(PlayerPrefs.GetFloat(soundVolumePrefsKey, 0.75f));
			steeringWithGyro = PlayerPrefs.GetInt(steeringMethodPrefsKey, 1) == 1 && (SystemInfo.supportsGyroscope || SystemInfo.supportsAccelerometer);
        } catch (System.Exception) {
            musicVolume = 0.75f;
            soundVolume = 0.75f;
			steeringWithGyro = true;
        }
    }
}
