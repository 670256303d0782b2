using UnityEngine;

// A car in a race (or on a menu pane): its race id (index into GameController.cars), its driver's
// name and its model, which the car's prefab (or CarSelectPaneNew.InitCar) sets.
public class Car : MonoBehaviour {
	public int id;
	public string playerName;
	public CarModel type;

	public void Init(int id, string name) {
		this.id = id;
		playerName = name;
	}
}
