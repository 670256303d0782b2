/// <summary>
/// Kinds of sound to play; Button is first, so it is the default value.
/// </summary>
public enum SoundType {
	Button,
	CarSwap
}
