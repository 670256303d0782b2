using UnityEngine;

// A track checkpoint trigger: every car that enters it is reported through PassedEvent (car id, num),
// whether or not the checkpoint is the player's active one. TrackController numbers the checkpoints,
// counts laps from the passes and toggles the player's next checkpoint active (subclasses show it).
public class TrackCheckpoint : MonoBehaviour {
	public int num;

	protected bool activated;
	public static event EventExtensions.EventDelegate<int, int> PassedEvent; // (carId, checkpointNum)

	void OnTriggerEnter(Collider other) {
		CarCollider car = other.GetComponent<CarCollider>();
		if (car)
			EventExtensions.EventExtensions.Fire(PassedEvent, car.car.id, num);
	}

	public virtual void ToggleActive(bool enable) {
		activated = enable;
	}
}
