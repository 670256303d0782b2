/*
 * Shows the global cup and gold counts on two text labels, filled on Awake and refreshed whenever
 * UpdateStats runs.
 */
using UnityEngine;
using Beebyte.Obfuscator;

public class BarUpController : MonoBehaviour
{
	public TextMesh cupCountLabel;
	public TextMesh goldCountLabel;
	public static BarUpController instance;
	void Awake()
	{
		instance = this;
		UpdateStats();
	}
	
	public void UpdateStats()
	{
		cupCountLabel.text = Global.cupCount.ToString();
		goldCountLabel.text = Global.goldCount.ToString();
	}
}
