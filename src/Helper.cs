using System;

public static class Helper {

	/// <summary> "1,2,3" -> {1, 2, 3}; an empty string gives an empty array (a saved empty collection). </summary>
	public static int[] ParseStringToIntArray(string s, char separator = ',') {
		if (string.IsNullOrEmpty(s)) {
			return new int[0];
		}
		string[] parts = s.Split(separator);
		int[] result = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++) {
			result[i] = int.Parse(parts[i]);
		}
		return result;
	}
}
