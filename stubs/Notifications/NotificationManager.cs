// Stand-in for the Simple Android Notifications manager (Assets.SimpleAndroidNotifications): written
// from the project's callers, it prints each notification it schedules and each cancel.
using System;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        private static int _lastId;

        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon = NotificationIcon.Bell)
        {
            Console.WriteLine("Notification " + (++_lastId) + " in " + delay + ": " + title + " / " + message);
            return _lastId;
        }

        public static void CancelAll()
        {
            Console.WriteLine("Notifications cancelled");
        }
    }
}
