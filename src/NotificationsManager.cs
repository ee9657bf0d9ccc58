/*
 * Schedules a local device notification to appear the given number of seconds from now.
 */
using DeviceNotifications;

public static class NotificationsManager
{
    public static void CreateNotification(string id, string title, string text, int seconds)
    {
        LocalNotifications.Schedule(id, title, text, System.DateTime.Now.AddSeconds(seconds));
    }
}
