public static class StringExtensions {
	/// <summary> Cuts the string to at most maxLength characters. </summary>
	public static string ShortenTo(this string s, int maxLength) {
		if (s == null || s.Length <= maxLength) {
			return s;
		}
		return s.Substring(0, maxLength);
	}
}
