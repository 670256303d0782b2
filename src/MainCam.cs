/*
 * Stores its camera statically for Get and holds the track intro cameras GameController switches
 * on and off.
 */
using UnityEngine;

public class MainCam : MonoBehaviour {

	private static Camera cam;
	void Awake()
	{
		cam = camera;
	}
	public static Camera Get()
	{
		return cam;
	}

	public GameObject monzaCam;
	public GameObject aznomCam;
	public GameObject countryCam;
	public GameObject highwayCam;
	public GameObject canyonCam;

}
