/*
 * Clicking this object asks its CarLock to try to unlock the car.
 */
using UnityEngine;

public class GarageCarUnlock : MonoBehaviour
{

	void OnMouseDown()
	{
		GetComponent<CarLock>().TryPerformUnlock();
	}
}
