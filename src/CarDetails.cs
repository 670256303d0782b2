/*
 * Inspector data for one selectable car: its model, skinnable material, skin textures, stats and
 * price.
 */
using UnityEngine;

[System.Serializable]
public class CarDetails : MonoBehaviour {
	
	public GameObject model;
	public Material mat;
	public Texture2D[] skins;
	public string carName;
	public float speedStat, accelStat, handlingStat;
	public int price;
}
