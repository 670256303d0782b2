using UnityEngine;

namespace Example {
	public static partial class Scenes {
		static void Track(string level) {
		}

		static void Prefabs() {
		}
	}
}
