/// <summary> Null-safe Fire() for EventExtensions.EventDelegate, in the global namespace so every file reaches it. </summary>
public static class EventDelegateExtensions {
	public static void Fire(this EventExtensions.EventDelegate d) {
		if (d != null) {
			d();
		}
	}
}
