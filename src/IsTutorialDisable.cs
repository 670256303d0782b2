using UnityEngine;

/// <summary>
/// On Awake, deactivates this object when MenuController.isTrialRace is set.
/// </summary>
public class IsTutorialDisable : MonoBehaviour {
    
    void Awake () {
        if (MenuController.isTrialRace) {
            gameObject.SetActive(false);
        }
    }
}
