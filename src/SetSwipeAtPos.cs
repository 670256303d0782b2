/*
 * Jumps the swipe control to positionIndex when this object is pressed.
 */
using UnityEngine;

public class SetSwipeAtPos : MonoBehaviour 
{
    public int positionIndex;
    public PaneSwipeNew control;

	void OnMouseDown()
    {
        control.SetAtNumberCall(positionIndex);
    }
}
