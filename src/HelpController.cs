/*
 * Runs a three-step help tutorial: pedals, then steering 3 s after pedals close, then reset 5 s
 * after steering closes. Each start mutes music and sound, saves Time.timeScale and replaces it
 * with a near-zero value, and blocks the pause menu. Each close undoes these three steps. The step
 * to close is chosen by which help object is active. A start must be followed by its close before
 * the next start; otherwise the saved scale would be the paused one.
 */
using UnityEngine;

public class HelpController : MonoBehaviour {
    
    public GameObject helpPedalsObj, helpSteeringObj, helpResetObj;
    public HelpPedals helpPedals;
    public HelpSteering helpSteering;
    public GameObject underlay;
    /// <summary>
    /// Time scale saved by each start and restored by the matching close.
    /// </summary>
    public static float oldTimeScale;
    public UIControl uiControl;
    private float musicVolume, soundVolume;
    
    /// <summary>
    /// Help animations multiply their durations by Time.timeScale, so they still run at about
    /// real-time speed under this scale.
    /// </summary>
    private float timePauseScale = 0.00001f;
    
    public void Init () {
        underlay.SetActive(true);
    }
    
    /// <summary>
    /// Saves both volumes before zeroing them so RestartSound can restore them. It also forces the
    /// first car's SoundController to update at once.
    /// </summary>
    private void StopSound () {
        musicVolume = Options.MusicVolume;
        soundVolume = Options.SoundVolume;
        Options.MusicVolume = 0f;
        Options.SoundVolume = 0f;
        GameController.instance.cars[0].GetComponent<SoundController>().ForceFixedUpdate();
    }
    
    private void RestartSound () {
        Options.MusicVolume = musicVolume;
        Options.SoundVolume = soundVolume;
    }
    
    public void HelpPedalsStart () {
        StopSound();
        uiControl.CheckPauseMenuStatus();
        oldTimeScale = Time.timeScale;
        Time.timeScale = timePauseScale;
        helpPedalsObj.SetActive(true);
        helpPedals.Init();
        EscapeButtonHandler.canShowPause = false;
    }
    
    private void CloseHelpPedals () {
        Time.timeScale = oldTimeScale;
        RestartSound();
        helpPedalsObj.SetActive(false);
        helpPedals.Stop();
        underlay.SetActive(false);
        
        EscapeButtonHandler.canShowPause = true;
    }
    
    private void CloseHelpSteering () {
        helpSteeringObj.SetActive(false);
        helpSteering.Stop();
        underlay.SetActive(false);
        Time.timeScale = oldTimeScale;
        RestartSound();
        
        EscapeButtonHandler.canShowPause = true;
    }
    
    /// <summary>
    /// The pedals and steering closes chain the next step through Invoke, whose delay counts in
    /// game time because the time scale has already been restored. When neither of those is active,
    /// the reset step is closed.
    /// </summary>
    public void CloseHelp () {
        if (helpPedalsObj.activeSelf) {
            CloseHelpPedals();
            Invoke("HelpSteeringStart", 3f);
        } else if (helpSteeringObj.activeSelf) {
            CloseHelpSteering();
            Invoke("HelpReset", 5f);
        } else {
            CloseHelpReset();
        }
    }
    
    ///////////////////////////// steering
    
    private void HelpSteeringStart () {
        StopSound();
        uiControl.CheckPauseMenuStatus();
        oldTimeScale = Time.timeScale;
        Time.timeScale = timePauseScale;
        // Re-shows the underlay that the previous close hid.
        Init();
        helpSteeringObj.SetActive(true);
        helpSteering.Init();
        
        EscapeButtonHandler.canShowPause = false;
    }
    
    private void HelpReset () {
        StopSound();
        uiControl.CheckPauseMenuStatus();
        oldTimeScale = Time.timeScale;
        Time.timeScale = timePauseScale;
        Init();
        helpResetObj.SetActive(true);
        
        EscapeButtonHandler.canShowPause = false;
    }
    
    private void CloseHelpReset () {
        helpResetObj.SetActive(false);
        underlay.SetActive(false);
        Time.timeScale = oldTimeScale;
        RestartSound();
        
        EscapeButtonHandler.canShowPause = true;
    }
}
