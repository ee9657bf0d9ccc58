// Stand-in for the device's local notifications: each scheduled notification is recorded and logged.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DeviceNotifications
{
    public static class LocalNotifications
    {
        public class Notification
        {
            public string id, title, text;
            public DateTime when;
        }

        public static readonly List<Notification> scheduled = new List<Notification>();

        public static void Schedule(string id, string title, string text, DateTime when)
        {
            scheduled.Add(new Notification { id = id, title = title, text = text, when = when });
            Debug.Log("Notification " + id + " \"" + title + "\" at " + when.ToString("u"));
        }
    }
}
