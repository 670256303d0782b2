/*
 * Inspector data for one track choice: the track, its direction, name and overview material. It
 * also holds the additionalParam that TrackSelectPane turns into a game mode and car count.
 */
using UnityEngine;

public class TrackSelectInfo : MonoBehaviour
{
	public string displayName;
	public TrackInfo.Track track;
	public bool isReverse;
	public Material overviewMat;
	public int additionalParam;
	public int selectedTrackNum;
	public TextMesh trackName;

	public GameMode gameMode;

	public enum GameMode {
		None,
		Duel,
		Endurance,
		Domination,
		BestSpeed,
		Survival,
		Findings,
		BestTime,
		Overtake,
		KingOfTheHill,
		LapRace3x
	}


}
