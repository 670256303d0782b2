/// <summary>
/// Static entry points for reporting game events. EnteredMenu forwards the fixed event name "Main"
/// to the single-argument ReportEvent, and every other method has an empty body.
/// </summary>
public static class AnalyticsManager {
    public static void Init () {
	}

    public static void EnteredMenu() {
        ReportEvent("Main");
    }

    public static void ReportEvent(string eventName) {
    }

    public static void ReportEvent(string category, string action, string label) {

    }

    public static void WillEnterGame() {
    }

    public static void EnteredGame() {
    }
}
