/*
 * When this collider is clicked, tells the linked HelpController to close the help screen that is
 * showing.
 */
using UnityEngine;

public class HelpClick : MonoBehaviour {
    
    public HelpController helpController;
    
    void OnMouseDown () {
        helpController.CloseHelp();
    }
}
