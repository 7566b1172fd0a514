/*
 * Holds a notification's integer Id and its string Data payload.
 */
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public class NotificationCallback
    {
        public int Id;
        public string Data;
    }
}
