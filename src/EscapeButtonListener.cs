/*
 * Creates one persistent listener object, except on iPhone, whose per-frame key check raises a
 * static event on each Escape press.
 */
using UnityEngine;
using EventExtensions;

public class EscapeButtonListener : MonoBehaviour
{
    public static bool created = false;
    public static event EventExtensions.EventDelegate EscapeEvent;

    public static void Create( )
    {
		// The created flag keeps this to one listener even if Create is called repeatedly.
		if (!created && Application.platform != RuntimePlatform.IPhonePlayer)
		{
			new GameObject( "EscapeListener" ){ transform = {parent = PersistentAnchor.Get()}}.AddComponent<EscapeButtonListener>();
			created = true;
		}
    }

    void Update ()
	{
        if (Input.GetKeyDown(KeyCode.Escape))
	    {
	      EscapeButtonListener.EscapeEvent.Fire();
		  
	    }
	}
}
