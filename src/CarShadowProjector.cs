/*
 * Keeps a shadow projector at an offset from a target and aims it at that target; CreateFor spawns
 * the prefab and calls Init.
 */
using UnityEngine;

public class CarShadowProjector : MonoBehaviour
{
    Transform followedTarget;
    Transform tf;



    public Vector3 offset;



    public static void CreateFor(Transform target, float sizeFactor = 1)
    {
        CarShadowProjector csp = CreationHelper.Spawn<CarShadowProjector>(
			"Common/Prefabs/ShadowProjector");
        csp.Init(target, sizeFactor);
    }



    public void Init(Transform target, float sizeFactor = 1)
    {
        followedTarget = target;
        tf = transform;
        // Only the height is scaled, so a sizeFactor of 2 doubles offset.y.
        offset.y *= sizeFactor;
    }



    public void LateUpdate()
    {
        tf.position = followedTarget.position + offset;
        // The offset also serves as the up hint for the aim.
        tf.LookAt(followedTarget, offset);
        tf.SetLocalEulerY(followedTarget.localEulerAngles.y);
    }
}
