/*
 * At start, sets this object's local scale to vec when Device.ScreenAspect is ScreenRatio.Ratio43.
 */
using UnityEngine;

public class Ratio43Rescale : MonoBehaviour {
	public Vector3 vec;
    void Start () {
        if(Device.ScreenAspect == ScreenRatio.Ratio43){
            gameObject.transform.localScale = vec;
        }
    }
}
