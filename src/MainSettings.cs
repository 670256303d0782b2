using UnityEngine;

/// <summary> The menu scene's popups for the "video for gold" offer: no video available, and the thanks with the gold won. </summary>
public class MainSettings : MonoBehaviour {
	public static MainSettings instance;

	public GameObject noVideosObj;
	public GameObject thanksObj;

	void Awake() {
		instance = this;
	}
}
