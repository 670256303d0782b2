using UnityEngine;

/// <summary>
/// With gyro steering on, rearranges the touch controls at start. This object moves to the left
/// with a 3.5 × 3 collider, and the throttle collider is moved and resized. With gyro steering off,
/// nothing changes.
/// </summary>
public class SetSteeringPos : MonoBehaviour {
    
    public BoxCollider throttleCol;
    
    void Start () {
        if (Options.SteeringWithGyro) {
            gameObject.transform.localPosition = new Vector3(-1.248845f, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
            // The side is set before AdjustPosition so the adjustment uses Left.
            GetComponent<UIFloatingElement>().side = UIFloatingElement.UIFloatSide.Left;
            GetComponent<UIFloatingElement>().AdjustPosition();
            GetComponent<BoxCollider>().size = new Vector3 (3.5f, 3f, 0f);
            // Unset aspect is treated like Ratio169. Aspects that no branch matches keep the
            // collider's existing center.
            if (Device.ScreenAspect == ScreenRatio.Ratio169 || Device.ScreenAspect == ScreenRatio.RatioUnset) {
                GetComponent<BoxCollider>().center = new Vector3 (0.85f, 0.69f, 0f);
            }
            if (Device.ScreenAspect == ScreenRatio.Ratio1610) {
                GetComponent<BoxCollider>().center = new Vector3 (0.26f, 0.69f, 0f);
            }
            if (Device.ScreenAspect == ScreenRatio.Ratio32) {
                GetComponent<BoxCollider>().center = new Vector3 (-0.06f, 0.69f, 0f);
            }
            // As with this object, local x is set before the throttle's AdjustPosition runs.
            throttleCol.gameObject.transform.localPosition = new Vector3(1.347552f, throttleCol.gameObject.transform.localPosition.y, throttleCol.gameObject.transform.localPosition.z);
            throttleCol.gameObject.GetComponent<UIFloatingElement>().AdjustPosition();
            throttleCol.size = new Vector3 (5f, 3.26f, 0f);
            throttleCol.center = new Vector3 (-1.05f, 0.78f, 0f);
        }
    }
}
