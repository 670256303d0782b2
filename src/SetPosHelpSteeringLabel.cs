using UnityEngine;

/// <summary>
/// With gyro steering on, moves this label to a fixed local x at start and destroys its
/// UIFloatingElement component.
/// </summary>
public class SetPosHelpSteeringLabel : MonoBehaviour {
    
    void Start () {
        if (Options.SteeringWithGyro) {
            gameObject.transform.localPosition = new Vector3 (0.01223665f, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
            Destroy(GetComponent<UIFloatingElement>());
        }
    }
}
