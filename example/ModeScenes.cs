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
