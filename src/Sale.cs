using UnityEngine;

/// <summary>
/// From Start on, endlessly rocks the parent object between 0° and -15° around local z, taking 1.5
/// s each way at linear speed.
/// </summary>
public class Sale : MonoBehaviour {
    
    private Vector3 downRotVec = new Vector3 (0f, 0f, -15f);
    private float moveTime = 1.5f;
    
    void Start () {
        MoveDown();
    }
    
    private void MoveDown () {
        // The tween moves the parent, but the completion message goes to this object, because
        // MoveUp and MoveDown are defined here.
        iTween.RotateTo(gameObject.transform.parent.gameObject, iTween.Hash("rotation", downRotVec, "time", moveTime, "isLocal", true, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveUp"));
    }
    
    private void MoveUp () {
        iTween.RotateTo(gameObject.transform.parent.gameObject, iTween.Hash("rotation", Vector3.zero, "time", moveTime, "isLocal", true, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveDown"));
    }
}
