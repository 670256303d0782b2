// Stand-in for the Android device plug-ins (local notifications, rating callback): they keep what they are told.
using System;
using System.Collections.Generic;

public static class NotificationsAndroid {
	public class Notification {
		public int id;
		public DateTime date;
		public long repeatMs;
		public string ticker, title, text;
	}

	public static bool initialised;
	// The reminders now scheduled, one per id.
	public static readonly List<Notification> scheduled = new List<Notification>();

	public static void Init() {
		initialised = true;
	}

	public static void ClearAll(bool cancelScheduled) {
		if (cancelScheduled) scheduled.Clear();
	}

	public static void SetRepeatingNotification(int id, DateTime date, long repeatMs, string ticker, string title, string text) {
		scheduled.RemoveAll(n => n.id == id);
		scheduled.Add(new Notification { id = id, date = date, repeatMs = repeatMs, ticker = ticker, title = title, text = text });
	}
}

public static class RatingAndroid {
	// The object the rating dialog answers to.
	public static string callbackName;

	public static void SetCallbackName(string name) {
		callbackName = name;
	}
}
