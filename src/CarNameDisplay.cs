/*
 * Shows a name on a plate that floats above a followed transform, faces the same way as the camera
 * and grows with camera distance. Init sets the text, caches the transforms and disables the
 * component. Enable, run one second later, sizes the underlay to the text, places the plate,
 * records the starting camera distance and re-enables the component so that LateUpdate starts
 * running.
 */
using UnityEngine;
using UnityEngine.UI;


public class CarNameDisplay : MonoBehaviour
{
    public TextMesh display;
    public Transform underlay;
		public float yFollowOffset = 3;

    Transform followedTransform;
    Transform camTransform;
    Vector3 initialScale;
    float initialDistance;
    Transform tf;
    bool initialized = false;


    public static CarNameDisplay Create()
    {
        return CreationHelper.SpawnLocal<CarNameDisplay>("Common/Prefabs/NamePlate");
    }



    public void Init(string name, Transform followedTransform)
    {
        tf = transform;
        display.text = name;
        this.followedTransform = followedTransform;
        camTransform = MainCam.Get().transform;
        initialScale = tf.localScale;

				// Enable after one second to let scale of text mesh update
				this.Invoke(Enable, 1);

        initialized = true;
        this.enabled = false;
    }



    void Enable()
    {
        // compute scale of underlay depending on text length
        if (initialized)
        {
            Vector3 underlayScale = underlay.localScale;
            Bounds bnds = display.renderer.bounds;
            // The underlay width is the diagonal length of the text bounds plus a margin of 0.2,
            // not just the bounds' x size.
            underlayScale.x = Vector3.Distance(bnds.min, bnds.max) + 0.2f;
            underlay.localScale = underlayScale;

            tf.position = followedTransform.position + new Vector3(0, yFollowOffset, 0);
            // This is the baseline distance that LateUpdate divides by when it works out the
            // scale.
            initialDistance = Vector3.Distance(camTransform.position, tf.position);
            this.enabled = true;
        }
    }



    void LateUpdate()
    {
        Vector3 p = followedTransform.position;
        Quaternion camRotation = camTransform.rotation;

        p.y += yFollowOffset;
        tf.position = p;
        // Adding the camera's forward direction to p makes the plate face the same way as the
        // camera, with its up direction matching the camera's up.
        tf.LookAt(p + camRotation * -Vector3.back, camRotation * Vector3.up);
        var d = Vector3.Distance(camTransform.position, tf.position);

        // At twice the starting distance, the Desert factor of 0.25 gives 0.5, which is clamped up
        // to 1.5; the other tracks use a factor of 2, which gives 4 times initialScale.
        if(Global.raceData.trackInfo.track == TrackInfo.Track.Desert)
            tf.localScale = Mathf.Clamp(d / initialDistance * 0.25f, 1.5f, 50) * initialScale;
				else
            tf.localScale = Mathf.Clamp(d / initialDistance * 2, 1.5f, 50) * initialScale;
    }
}
