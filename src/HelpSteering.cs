using UnityEngine;

/// <summary>
/// With gyro steering on, rocks this object between -30° and 0° around local z in an endless iTween
/// loop. With gyro steering off, it activates swipeTut, deactivates itself and sets the swipe
/// instructions on the label.
/// </summary>
public class HelpSteering : MonoBehaviour {
    
    public TextMesh label;
    private Vector3 downRotVec = new Vector3 (0f, 0f, -30f);
    private float rotationTime = 2f;
    public GameObject swipeTut;
    
    public void Init () {
        if (Options.SteeringWithGyro) {
            MoveDown();
        } else {
            swipeTut.SetActive(true);
            gameObject.SetActive(false);
            label.text = "Swipe on the left side of" + System.Environment.NewLine + "the screen to turn the car";
        }
    }
    
    private void MoveDown () {
        // The 2 s time is scaled by Time.timeScale, so under the help pause scale it lasts about
        // two real seconds. When it completes, MoveUp runs on this object.
        iTween.RotateTo(gameObject, iTween.Hash("rotation", downRotVec, "time", rotationTime * Time.timeScale, "isLocal", true, "easeType", iTween.EaseType.easeOutCubic, "oncompletetarget", gameObject, "oncomplete", "MoveUp"));
    }

    private void MoveUp () {
        iTween.RotateTo(gameObject, iTween.Hash("rotation", Vector3.zero, "time", rotationTime * Time.timeScale, "isLocal", true, "easeType", iTween.EaseType.easeOutCubic, "oncompletetarget", gameObject, "oncomplete", "MoveDown"));
    }
    
    /// <summary>
    /// Stopping the tween breaks the MoveDown/MoveUp chain, because each tween starts the next one
    /// only on completion.
    /// </summary>
    public void Stop () {
        iTween.Stop(gameObject);
    }
}
