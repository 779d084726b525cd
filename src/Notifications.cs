using UnityEngine;

/// <summary>
/// Schedules local reminders through a native Android activity that has been handed in once through
/// inicializar. Titles and texts are looked up as locale keys before being passed on.
/// </summary>
public class Notifications : MonoBehaviour {


	public static AndroidJavaObject currentActivity;
	public static void inicializar(AndroidJavaObject activity) {
		// Only the first call stores the activity and schedules the reminders. Later calls, even
		// with another activity, are ignored.
		if (!initialized) {
            currentActivity = activity;
			initialized=true;
            checkConnection();
		}
	}

	public static bool initialized=false;

    static void RemoveBadge()
    {
    }
    static void createNotification(string title, string text, int secondsFromNow, string id)
    {
        // Without an activity nothing is scheduled. getLiteral returns the key itself when a text
        // is missing.
        if (currentActivity != null)

            currentActivity.Call("createNotification",LocaleManager.getLiteral(title), LocaleManager.getLiteral(text), secondsFromNow, id);

    }
    public static void createNotificationRecollectionEnding(int minutesLeft)
    {
        // Converts minutes to seconds; 30 minutes becomes 1800.
        createNotification("mercs_notification_title", "mercs_notification_desc", minutesLeft * 60, "notification_event_ending");
    }
    static void checkConnection() {
        int dayInSeconds = 86400;
        // Schedules five reminders at 2, 3, 5, 7 and 15 days; 2 * 86400 is 172800 seconds.
        createNotification("title_notification", "notification_2day", 2 * dayInSeconds, "notification_2dia");
        createNotification("title_notification", "notification_3day", 3 * dayInSeconds, "notification_3dia");
        createNotification("title_notification", "notification_5day", 5 * dayInSeconds, "notification_5dia");
        createNotification("title_notification", "notification_7day", 7 * dayInSeconds, "notification_7dia");
        createNotification("title_notification", "notification_15day", 15 * dayInSeconds, "notification_15dia");

        
    }
}
