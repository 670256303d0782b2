// The scenes and prefabs of the game, which live in the editor and not in the scripts: each is built in
// code in its plainest form, only with the objects and references that the started code touches. The
// menu's scenes are in MenuScenes.cs, the track levels and the prefabs they load in TrackScenes.cs.
using UnityEngine;

namespace Example {
	public static partial class Scenes {
		/// <summary> Hands the engine the scenes in build order (Loader 0, Main 1, the track levels) and the prefabs loaded by path. </summary>
		public static void Register() {
			Host.AddScene("Loader", Loader);
			Host.AddScene("Main", MainMenu);
			foreach (string level in new[] { "Monza Track", "Canyon Track", "Country Track", "Desert", "Test Track" }) {
				Host.AddScene(level, () => Track(level));
			}
			Prefabs();
		}

		// parts of the menu scene and of the track levels, each in its own file beside this one; the menu's
		// parts hang under the MenuController and fill the fields of it that reference them
		static partial void MainShop(MenuController menu);    // ShopScenes.cs: garage, shop, premium store, video for gold
		static partial void MainOptions(MenuController menu); // OptionsScenes.cs: options pages, classic car/track panes, credits
		static partial void TrackControls(Transform root);    // ControlScenes.cs: steering, pedals, tilt, touch camera
		static partial void ModePrefabs();                    // ModeScenes.cs: the game modes' prefabs ("GameModes/...")

		static T Add<T>(string name, Transform parent = null) where T : Component {
			return Object(name, parent).AddComponent<T>();
		}

		// a label: a text with its (blank) renderer
		static TextMesh Text(string name, Transform parent) {
			TextMesh text = Add<TextMesh>(name, parent);
			text.gameObject.AddComponent<MeshRenderer>();
			return text;
		}

		static GameObject Object(string name, Transform parent = null) {
			GameObject go = new GameObject(name);
			if (parent != null) {
				go.transform.parent = parent;
			}
			return go;
		}
	}
}
