using UnityEngine;

/// <summary>
/// Gives a car a blob shadow from a prefab. The shadow is sized once by matching the object's name.
/// Every frame it is placed offsetVal below the object and turned to the object's yaw. Every half
/// second a downward raycast hides it when the ground is more than 1 unit below. It shows the
/// shadow again once the ground is within 1 unit, unless an AfterRestartCheck reports a restart in
/// progress.
/// </summary>
public class ShadowController : MonoBehaviour {
    public GameObject shadow;
    /// <summary>
    /// Seconds since the last ground check.
    /// </summary>
    private float timePassed;
    private float checkIntervalTime = 0.5f;
    /// <summary>
    /// Vertical gap between the object and its shadow; only the Porsche entry changes it, to 0.5.
    /// </summary>
    private float offsetVal = 0.53f;

    void Start() {
        // The shadow is instantiated without a parent, so Update has to copy the position every
        // frame.
        shadow = Instantiate(Resources.Load("Common/Prefabs/Shadow")) as GameObject;
        SetScale();
    }
    
    private void SetScale () {
        // A name that matches no entry leaves the scale at zero, so the shadow has no size. Every
        // check runs, so when more than one substring matches, the last one wins.
        Vector3 scaleVec = Vector3.zero;
        if (gameObject.transform.name.Contains("CarAstonMartinV12VantageGT3")) {
            scaleVec = new Vector3(5.52245f, 5.52245f, 5.52245f);
        }
        if (gameObject.transform.name.Contains("CarAudiR10_1")) {
            scaleVec = new Vector3(6.28723f, 6.28723f, 6.28723f);
        }
        if (gameObject.transform.name.Contains("CarAudiR10_2")) {
            scaleVec = new Vector3(6.28723f, 6.28723f, 6.28723f);
        }
        if (gameObject.transform.name.Contains("CarBlaze")) {
            scaleVec = new Vector3(5.515127f, 5.515127f, 5.515127f);
        }
        if (gameObject.transform.name.Contains("CarBMW328iE36")) {
            scaleVec = new Vector3(4.979017f, 4.979017f, 4.979017f);
        }
        if (gameObject.transform.name.Contains("CarBullet")) {
            scaleVec = new Vector3(5.620168f, 5.620168f, 5.620168f);
        }
        if (gameObject.transform.name.Contains("CarChevroletChevelleSS")) {
            scaleVec = new Vector3(5.282958f, 5.282958f, 5.282958f);
        }
        if (gameObject.transform.name.Contains("CarDodgeViper")) {
            scaleVec = new Vector3(5.226757f, 5.226757f, 5.226757f);
        }
        if (gameObject.transform.name.Contains("CarFordFiesta")) {
            scaleVec = new Vector3(5.620168f, 5.620168f, 5.620168f);
        }
        if (gameObject.transform.name.Contains("CarFordMustangGT")) {
            scaleVec = new Vector3(5.620168f, 5.620168f, 5.620168f);
        }
        if (gameObject.transform.name.Contains("CarNissanSkylineR34")) {
            scaleVec = new Vector3(5.620168f, 5.620168f, 5.620168f);
        }
        if (gameObject.transform.name.Contains("CarPlymouthCuda")) {
            scaleVec = new Vector3(5.484486f, 5.484486f, 5.484486f);
        }
        if (gameObject.transform.name.Contains("CarPorsche911GT3")) {
            scaleVec = new Vector3(5.193834f, 5.193834f, 5.193834f);
            offsetVal = 0.5f;
        }
        if (gameObject.transform.name.Contains("CarR18")) {
            scaleVec = new Vector3(6.902795f, 6.902795f, 6.902795f);
        }
        if (gameObject.transform.name.Contains("CarSunstorm")) {
            scaleVec = new Vector3(5.620168f, 5.620168f, 5.620168f);
        }
        if (gameObject.transform.name.Contains("CarTsunami")) {
            scaleVec = new Vector3(5.620168f, 5.620168f, 5.620168f);
        }
        if (gameObject.transform.name.Contains("CarVice")) {
            scaleVec = new Vector3(5.620168f, 5.620168f, 5.620168f);
        }
        // Applied once, at Start only; later name changes have no effect.
        shadow.transform.localScale = scaleVec;
    }
    
    void Update () {
        shadow.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - offsetVal, gameObject.transform.position.z);
        // Copies only the object's yaw and keeps the shadow's own x and z angles.
        shadow.transform.rotation = Quaternion.Euler(new Vector3(shadow.transform.rotation.eulerAngles.x, gameObject.transform.rotation.eulerAngles.y, shadow.transform.rotation.eulerAngles.z));
        
        timePassed += Time.deltaTime;
        // Resetting to zero drops any overshoot. At 60 fps a check runs about every 31 frames.
        if (timePassed > checkIntervalTime) {
            timePassed = 0f;
            RaycastHit hit;
            // When the ray hits nothing, the shadow keeps its current state.
            if (Physics.Raycast(transform.position, -Vector3.up, out hit)) {
                if (hit.distance > 1f) {
                    shadow.SetActive(false);
                } else {
                    if (!shadow.activeSelf) {
                        // While an attached AfterRestartCheck reports isRestarting, a hidden
                        // shadow stays hidden. Without that component, the shadow is shown.
                        if (gameObject.GetComponent<AfterRestartCheck>() != null) {
                            if (!gameObject.GetComponent<AfterRestartCheck>().isRestarting) {
                                shadow.SetActive(true);
                            }
                        } else {
                            shadow.SetActive(true);
                        }
                    }
                }
            }
        }
    }   
}
