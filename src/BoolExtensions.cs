public static class BoolExtensions {
	/// <summary> true -> 1, false -> 0 (how flags are saved). </summary>
	public static int ToBit(this bool value) {
		return value ? 1 : 0;
	}
}
