// Stand-in for the Unity engine (UnityEngine): PlayerPrefs kept in a file, so that a second start remembers,
// and Resources.Load of the prefabs the host hands in or of text files shipped in a Resources folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, string[]> values = new Dictionary<string, string[]>();
		static string file;

		// the host opens the store of this device: a file, or (null) one held in memory only
		internal static void Open(string path) {
			file = path;
			values = new Dictionary<string, string[]>();
			if (path != null && File.Exists(path))
				values = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path));
		}

		static string Get(string key, string type) {
			string[] v;
			return values.TryGetValue(key, out v) && v[0] == type ? v[1] : null;
		}
		static void Set(string key, string type, string value) {
			values[key] = new[] { type, value };
			// Each change rewrites the whole file at once, whereas Unity keeps changes in memory
			// until Save or quit.
			Save();
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) {
			string v = Get(key, "int");
			return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
		}
		public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) {
			string v = Get(key, "float");
			return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
		}
		public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, "string") ?? defaultValue; }
		public static void SetString(string key, string value) { Set(key, "string", value ?? ""); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }

		public static void Save() {
			if (file == null) return;
			string temp = file + ".tmp";
			File.WriteAllText(temp, JsonSerializer.Serialize(values));
			File.Move(temp, file, true);
		}
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
		/// <summary>
		/// The bytes come from the text re-encoded as UTF-8, so a binary file does not come back as
		/// it was stored; Unity gives the file's raw contents.
		/// </summary>
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text ?? ""); } }
		public override string ToString() { return text; }
	}

	public static class Resources {
		static readonly string[] textExtensions = { ".txt", ".json", ".xml", ".bytes", ".csv", ".html", ".htm", ".yaml" };

		// the folder of text assets shipped with the code (copied beside the program)
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) {
			Object asset;
			if (Host.resources.TryGetValue(path, out asset)) return asset;
			foreach (string ext in textExtensions) {
				string file = Path.Combine(Root, path + ext);
				if (File.Exists(file))
					return new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = File.ReadAllText(file) };
			}
			return null;
		}
		public static Object Load(string path, Type type) {
			Object asset = Load(path);
			if (asset is GameObject && typeof(Component).IsAssignableFrom(type)) return ((GameObject)asset).GetComponent(type);
			return asset != null && type.IsInstanceOfType(asset) ? asset : null;
		}
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
	}
}
