/*
 * A checkpoint trigger that fires a static event when a car collider enters it, passing the car
 * id, this checkpoint's num and whether any car passed it earlier. GameModeController subscribes a
 * handler for each mode and sets num when it clones track checkpoints. In King of the Hill each
 * car is reported only once. In Findings the checkpoint deactivates itself after its first pass.
 */
using UnityEngine;

public class GameModeCheckpoint : MonoBehaviour
{
    public int num;

    protected bool activated; // UP13.2 Apr2012 - only used for start line for duel start position
    public static event EventExtensions.EventDelegate<int, int, bool> PassedEvent; // (vehicleID, checkPointNum, alreadyPassed)

    // UP2.3 modDev for KOTH battle
    private bool alreadyPassed = false;
    public bool[] carPassed;
    // End UP2.3

    void Awake()
    {
        if (Global.gameMode == GameModeController.GameMode.KingOfTheHill)
        {
            // Indexed by car id, so every car id must fall within 0 to cars.Length - 1.
            carPassed = new bool[GameController.instance.cars.Length];
        }
    }

    void OnTriggerEnter(Collider other)
    {
        CarCollider car = other.GetComponent<CarCollider>();
        // Wrap this is a check for all start collisions - this script is attached only to the checkpoint or start line
        if (car)
        {
            // car has passed this
            // UP2.3 modDev

            // UP2.3 modDev for KOTH game mode
            if (Global.gameMode == GameModeController.GameMode.KingOfTheHill && carPassed[car.car.id] == true) return;
            else if (Global.gameMode == GameModeController.GameMode.KingOfTheHill) carPassed[car.car.id] = true;

            // End UP2.3

            EventExtensions.EventExtensions.Fire(PassedEvent, car.car.id, num, alreadyPassed);
            // Set after firing, so the first car to arrive is reported with false and every later
            // car with true.
            alreadyPassed = true;

            // Findings game mode specific
            if (Global.gameMode == GameModeController.GameMode.Findings)
            {
                gameObject.SetActive(false);
            }
        }
    }

    public virtual void ToggleActive(bool enable)
    {
        activated = enable;
    }
}
