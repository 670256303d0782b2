using System;

/// <summary>
/// Clears existing Android notifications, then schedules four weekly repeating ones at 17:00, on
/// Friday, Saturday, Sunday and Wednesday, with ids 0 to 3. Set calls Init itself, so it can be
/// called on its own.
/// </summary>
public static class Notifications {
	
    private static readonly int targetHour = 17;
    
    private static readonly string defaultTitle = "Start your Engine";
    private static readonly string defaultMessage = "Advance to Next Season";
    
    public static void Init () {
        NotificationsAndroid.Init();
        NotificationsAndroid.ClearAll(true);
    }
    
    public static void Set () {
        Init();
        CreateNotificationNextWeekday(DayOfWeek.Friday, targetHour, 0);
        CreateNotificationNextWeekday(DayOfWeek.Saturday, targetHour, 1);
        CreateNotificationNextWeekday(DayOfWeek.Sunday, targetHour, 2);
        CreateNotificationNextWeekday(DayOfWeek.Wednesday, targetHour, 3);
    }
    
    private static  void CreateNotificationNextWeekday (DayOfWeek day, int hour, int id = 0) {
        DateTime date = NearestDay(day, hour);
        // Targets less than 4 hours ahead, or already passed, move a week forward. For example, on
        // Friday at 15:00 the target is 2 hours away, so the notification is set for the next
        // Friday.
        if ((date - DateTime.Now).TotalHours < 4) {
            date = date.AddDays(7);
        }
        CreateNotification(date, defaultTitle, defaultMessage, id);
    }
    
    private static void CreateNotification (DateTime date, string title, string message, int id = 0) {
        NotificationsAndroid.SetRepeatingNotification(
                id, 
                date, 
                7L * 24 * 60 * 60 * 1000, 
                "Race opponents await", 
                title, 
                message);
    }
    
    private static DateTime NearestDay (DayOfWeek dayOfWeek, int hour) {
        DateTime date = DateTime.Now;
        // Days until the target weekday, from 0 to 6. For example, from Wednesday (3) to Friday
        // (5): (5 − 3 + 7) % 7 = 2. The same weekday gives 0.
        int distance = ((int)dayOfWeek - (int)date.DayOfWeek + 7) % 7;
        DateTime day = date.AddDays(distance);
        // Keeps the date and Kind of the shifted day, but sets the time to exactly hour:00.
        return new DateTime(day.Year, day.Month, day.Day, hour, 0, 0, 0, day.Kind);
    }
}
