using UnityEngine;

namespace Example {
	public static partial class Scenes {
		/// <summary>
		/// The game modes' prefabs that GameController loads by path: a GameModeController with the ring marker and
		/// the checkpoints it clones (a trigger with a TrackCheckpoint each, along the track), as many as the mode
		/// scores (Duel 3, Best Speed 1, Findings and King of the Hill 10); the modes scored by time, distance or
		/// place clone none.
		/// </summary>
		static partial void ModePrefabs() {
			GameObject ring = Host.Prefab(() => {
				GameObject go = new GameObject("Ring");
				go.AddComponent<MeshRenderer>();
				go.AddComponent<BoxCollider>();
				return go;
			});
			ModePrefab("GameModes/CountryDuel", ring, 3);
			ModePrefab("GameModes/HighwayDomination", ring, 0);
			ModePrefab("GameModes/CountrySurvival", ring, 6);
			ModePrefab("GameModes/MonzaEndurance", ring, 0);
			ModePrefab("GameModes/BestSpeed", ring, 1);
			ModePrefab("GameModes/MonzaFindings", ring, 10);
			ModePrefab("GameModes/MonzaKingOfTheHill", ring, 10);
			ModePrefab("GameModes/CanyonBestTime", ring, 0);
			ModePrefab("GameModes/HighwayOvertake", ring, 0);
			ModePrefab("GameModes/CountryLapRace3x", ring, 0);
			// the AI's extra path points on the Desert for each checkpoint group
			for (int group = 1; group <= 3; group++) {
				Host.Prefab("AI/DesertExtraPoints_" + group, () => {
					GameObject points = new GameObject("DesertExtraPoints");
					for (int i = 0; i < 3; i++) {
						GameObject point = Object("Point9" + i, points.transform);
						point.tag = "TrackSinglePoints";
						point.transform.localPosition = new Vector3(20f, 0f, 150f * i);
					}
					return points;
				});
			}
		}

		/// <summary>
		/// The Desert level's track, which lives in that scene (GameController.track; the level spawns no track
		/// prefab there): a DesertTrackController tagged as the AI's path, 21 checkpoints with their rings, the start
		/// positions with four start locations, a buoy at each checkpoint and the arrow's prefab.
		/// </summary>
		public static DesertTrackController DesertTrack() {
			DesertTrackController track = Add<DesertTrackController>("DesertTrack");
			track.tag = "TrackPoints";
			track.lapCount = 1;
			track.checkpointCount = -1;
			track.arrowPrefab = Host.Prefab(() => Add<DesertArrow>("DesertArrow").gameObject);
			track.checkpoints = new TrackCheckpoint[21];
			track.buoys = new Transform[21];
			for (int i = 0; i < 21; i++) {
				DesertTrackCheckpoint checkpoint = Add<DesertTrackCheckpoint>("Checkpoint" + i, track.transform);
				checkpoint.transform.localPosition = new Vector3(30f * (i % 3), 0f, 100f * (i + 1));
				checkpoint.gameObject.AddComponent<BoxCollider>().isTrigger = true;
				checkpoint.ring = Add<MeshRenderer>("Ring", checkpoint.transform);
				track.checkpoints[i] = checkpoint;
				track.buoys[i] = checkpoint.transform;
			}
			track.startPositions = Object("StartPositions", track.transform);
			track.startLocations = new Transform[4];
			for (int i = 0; i < 4; i++) {
				track.startLocations[i] = Object("StartLocation" + i, track.startPositions.transform).transform;
				track.startLocations[i].localPosition = new Vector3(4f * i, 1f, 0f);
			}
			return track;
		}

		static void ModePrefab(string path, GameObject ring, int checkpointCount) {
			Host.Prefab(path, () => {
				GameModeController mode = new GameObject(path.Substring(path.LastIndexOf('/') + 1)).AddComponent<GameModeController>();
				mode.ringPrefab = ring;
				mode.checkpoints = new Transform[checkpointCount];
				for (int i = 0; i < checkpointCount; i++) {
					GameObject checkpoint = new GameObject("Checkpoint" + i);
					checkpoint.transform.position = new Vector3(0f, 0f, 100f * (i + 1));
					checkpoint.AddComponent<BoxCollider>().isTrigger = true;
					checkpoint.AddComponent<TrackCheckpoint>();
					mode.checkpoints[i] = checkpoint.transform;
				}
				return mode.gameObject;
			});
		}
	}
}
