// Stand-in for the "Simple Android Notifications" plugin: scheduled notifications are kept and
// logged; Cancel and CancelAll remove them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Bell, Message }

    public static class NotificationManager
    {
        public class Scheduled
        {
            public int id;
            public TimeSpan delay;
            public string title, message;
        }

        /// <summary>The notifications waiting to be shown.</summary>
        public static List<Scheduled> Pending = new List<Scheduled>();

        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor,
            NotificationIcon smallIcon = NotificationIcon.Bell, bool silent = false, int id = 0)
        {
            Pending.RemoveAll(n => n.id == id);
            Pending.Add(new Scheduled { id = id, delay = delay, title = title, message = message });
            Debug.Log("[Notification] #" + id + " in " + delay + ": " + title + " - " + message);
            return id;
        }

        public static void Cancel(int id) => Pending.RemoveAll(n => n.id == id);

        public static void CancelAll() => Pending.Clear();
    }
}
