using UnityEngine;

/// <summary>
/// With gyro steering on, sets a fixed local x at start and destroys this object's
/// UIFloatingElement component.
/// </summary>
public class SetPosHelpTilt : MonoBehaviour {
    
    void Start () {
        if (Options.SteeringWithGyro) {
            gameObject.transform.localPosition = new Vector3 (-0.05189908f, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
            Destroy(GetComponent<UIFloatingElement>());
        }    
    }
}
