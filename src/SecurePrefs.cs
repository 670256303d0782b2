using UnityEngine;

/// <summary>
/// PlayerPrefs strings kept with a signature: the value under its key, Hasher.HashPrefs(value) under
/// key + "Hash". A value whose signature does not match (edited by hand, or missing) reads as "".
/// </summary>
public static class SecurePrefs {
	const string hashSuffix = "Hash";

	public static string GetString(string key) {
		string value = PlayerPrefs.GetString(key, "");
		if (!Hasher.IsPrefHashOf(value, PlayerPrefs.GetString(key + hashSuffix, ""))) {
			return "";
		}
		return value;
	}

	public static void SetString(string key, string value) {
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.SetString(key + hashSuffix, Hasher.HashPrefs(value));
	}
}
