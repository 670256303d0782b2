/*
 * Runs the desert track as a checkpoint hunt. The track parameter picks one of three fixed
 * checkpoint orders or a random one, and unused checkpoints are destroyed. A spawned arrow follows
 * the player's car toward the next checkpoint, and the lap text shows a checkpoint counter
 * instead.
 */
using UnityEngine;
using System.Collections.Generic;

//Collection of track controlling functions and properties for the desert track
public class DesertTrackController : TrackController
{
	public Object arrowPrefab;
	DesertArrow arrow;
	
	public GameObject startPositions;
	
	int[] checkpointGroup1 = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
	int[] checkpointGroup2 = new int[] { 10, 11, 2, 13, 4, 7, 8, 21, 9 };
	int[] checkpointGroup3 = new int[] { 2, 3, 12, 11, 10, 18, 7, 6, 16, 15, 1 };


	public override void Init(GameController control, int lapOverride)
	{
		base.Init(control, lapOverride);
		
		// base.Init turns on buoy ranking for 16+ buoys and, through SetupCheckpoints, shows "cp
		// 1/N". Both are overridden afterwards, which leaves ranking off and shows "cp 0/N"
		// without animation.
		positionUpdateEnabled = false;
		UpdateCheckpointDisplayForPlayer(-1, false);
		
		startPositions.transform.LookAt(checkpoints[0].transform);
	}

	public override void SetupCars(Car[] cars)
	{
		base.SetupCars(cars);
		
		if(!arrow)  arrow = CreationHelper.Spawn<DesertArrow>(arrowPrefab, Vector3.zero);
		
		arrow.FollowOver(cars[0].transform);
		arrow.PointTowards(checkpoints[0].transform);
	}
	
	protected override void SetupCheckpoints()
	{
		int[] group;
		
		switch(Global.raceData.trackInfo.additionalParam)
		{
		case 1:
			group = checkpointGroup1;
			break;
		case 2:
			group = checkpointGroup2;
			break;
		case 3:
			group = checkpointGroup3;
			break;
		case 4:
		default:
			group = GetRandomCheckpointGroup();
			break;
		}
		
		List<TrackCheckpoint> neededCheckpoints = new List<TrackCheckpoint>();
		
		//analyze selected checkpoints
		for(int i = 0; i < group.Length; i++)
		{
			// Group entries are 1-based, and their order becomes the route order. The checkpoints
			// array must therefore hold at least as many entries as the largest number, which is
			// 21 for group 2.
			neededCheckpoints.Add( checkpoints[ group[i] - 1 ] );  
		}

		//delete unnecessary checkpoints
		checkpointCount = neededCheckpoints.Count-1;
		
		for(int i = 0; i < checkpoints.Length; i++)
		{
			if(!neededCheckpoints.Contains(checkpoints[i]))
				Destroy(checkpoints[i].gameObject);
		} 
		
		//store only necessary checkpoints
		checkpoints = neededCheckpoints.ToArray();
		
		//call base function		
		base.SetupCheckpoints();
		UpdateCheckpointDisplayForPlayer(0);
	}
	
	int[] GetRandomCheckpointGroup()
	{
		//get checkpoint count
		int count = checkpoints.Length;
		int[] group = new int[count];
		
		//construct list of numbers
		for(int i = 0; i < count; i++)
		{
			group[i] = i + 1;
		}
		
		//shuffle it
		group.Shuffle();
		
		//remove entries at the end
		System.Array.Resize(ref group, Random.Range(10, 13));
		
		// Random.Range excludes its integer upper bound, so 10, 11 or 12 numbers remain after
		// Shuffle.
		return group;
	}
	
	protected override void ToggleCheckpoint(int player, int num, bool enable)
	{
		base.ToggleCheckpoint(player, num, enable);
		
		// Only the player's car drives the arrow and the counter. Passing checkpoint index 0 of 10
		// shows cp 1/10, and enabling the next checkpoint retargets the arrow.
		if(player == 0)
		{
			if(enable)
				arrow.PointTowards(checkpoints[num].transform);
			else
				UpdateCheckpointDisplayForPlayer(num);
		}

	}

	/// <summary>
	/// An empty body keeps base.Init and LapFinished from replacing the checkpoint counter with lap
	/// text.
	/// </summary>
	public override void UpdateLapDisplayForPlayer(int currentLap)
	{
	
	}
	
	public void UpdateCheckpointDisplayForPlayer(int cpNum, bool animated = true)
	{
		lapDisplay.text = string.Format("cp {0}/{1}", cpNum + 1, checkpoints.Length);

		if(animated) iTween.ScaleFrom(lapDisplay.gameObject, lapDisplay.transform.localScale * 2, 0.5f);
	}
	
	protected override void ShowWrongWay()
	{

	}
	
	public override Transform GetNearestBuoy(Vector3 position)
	{
		Transform nearestBuoy = base.GetNearestBuoy(position);
		
		// This turns the nearest buoy itself to face the player's next checkpoint before returning
		// it.
		nearestBuoy.LookAt(checkpoints[playerProgresses[0].currentCheckpointNum + 1].transform.position, Vector3.up);
		
		return nearestBuoy;
	}
}
