/*
 * One result row that stores both a total time and a best lap time, shows whichever its own flag
 * selects, and tints itself when it holds the player.
 */
using UnityEngine;
public class RaceFinishedPlace : MonoBehaviour
{
	public TextMesh nameDisplay;
	public TextMesh timeDisplay;
	public TextMesh placeDisplay;
	public Renderer overlay;
	public TextMesh playerPlace;
	public string placeNumeral;
	public Color playerColor;
	private string totalTime;
	private string bestLapTime;
	private string playerName;
	private bool isSet;
	private bool showingTotal = true;
	/// <summary>
	/// Only the player's row is recoloured, keeping the overlay's alpha; a later non-player Set
	/// leaves that colour in place.
	/// </summary>
	public void Set(string name, bool isPlayer, string totalTime, string bestLapTime)
	{
		this.totalTime = totalTime;
		this.bestLapTime = bestLapTime;
		if (isPlayer)
		{
			this.overlay.material.color = new Color(this.playerColor.r, this.playerColor.g, this.playerColor.b, this.overlay.material.color.a);
			this.playerPlace.text = this.placeNumeral;
		}
		this.nameDisplay.text = name;
		this.isSet = true;
		this.RefreshDisplay();
	}
	public void RefreshDisplay()
	{
		// Before the first Set, a refresh leaves the time text as it is.
		if (this.isSet)
		{
			if (this.showingTotal)
			{
				this.timeDisplay.text = this.totalTime;
			}
			else
			{
				this.timeDisplay.text = this.bestLapTime;
			}
		}
	}
	public void SwapDisplays()
	{
		this.showingTotal = !this.showingTotal;
		this.RefreshDisplay();
	}
	public void Hide()
	{
		base.gameObject.SetActive(false);
	}
}
