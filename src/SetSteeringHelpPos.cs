using UnityEngine;

/// <summary>
/// With gyro steering on, shows brakeLeft and hides this object at start.
/// </summary>
public class SetSteeringHelpPos : MonoBehaviour {
    
    public GameObject brakeLeft;
    
    void Start () {
        if (Options.SteeringWithGyro) {
            brakeLeft.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
