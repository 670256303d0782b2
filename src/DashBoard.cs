/*
 * Holds a car controller reference and also runs in edit mode.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class DashBoard : MonoBehaviour
{
    public CarController carController;
}
