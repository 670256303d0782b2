/*
 * At start, scales this object uniformly when Device.ScreenAspect is ScreenRatio.Ratio43.
 */
using UnityEngine;

public class HelpReset43 : MonoBehaviour {
    
    void Start () {
        if(Device.ScreenAspect == ScreenRatio.Ratio43){
            gameObject.transform.localScale = new Vector3(0.8882185f, 0.8882185f, 0.8882185f);
        }
        
    }
}
