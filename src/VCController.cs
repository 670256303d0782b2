/*
 * Holds gold and cup counts in static fields. SaveGold writes gold to PlayerPrefs under _goldKey.
 */
using UnityEngine;

public class VCController : MonoBehaviour
{
    static private int _gold;
    static private int _cups;
    static private string _goldKey;
    static private string _cupsKey;

    static public int gold
    {
        set { _gold = value; }
        get { return _gold; }
    }
    static public int cups
    {
        set { _cups = value; }
        get { return _cups; }
    }
    static public void SaveGold()
    {
        PlayerPrefs.SetInt(_goldKey, gold);
    }
	static public int LoadGold() {
		// Returns 0 when nothing is saved, and only returns the value without setting gold.
		return PlayerPrefs.GetInt (_goldKey, 0);
	}
}
