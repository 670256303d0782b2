namespace EventExtensions {
	/// <summary>
	/// Null-safe firing of events. Fire() for the plain EventDelegate lives in the global
	/// EventDelegateExtensions, so files without `using EventExtensions` reach it (one place, no ambiguity).
	/// </summary>
	public static class EventExtensions {
		public static void Fire<A, B>(this EventDelegate<A, B> d, A a, B b) {
			if (d != null) {
				d(a, b);
			}
		}

		public static void Fire<A, B, C>(this EventDelegate<A, B, C> d, A a, B b, C c) {
			if (d != null) {
				d(a, b, c);
			}
		}
	}
}
