// Stand-in for the Simple Android Notifications plug-in (Assets.SimpleAndroidNotifications): local
// notifications scheduled on the device. Nothing is shown; each schedule and cancel is logged.
using System;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        static int lastId;

        /// <summary>
        /// Schedules a notification with the application's icon after the delay; returns its id.
        /// </summary>
        public static int SendWithAppIcon(TimeSpan _delay, string _title, string _message)
        {
            lastId++;
            Debug.Log("[Notifications stand-in] #" + lastId + " in " + _delay + ": " + _title + " - " + _message);
            return lastId;
        }

        public static void CancelAll()
        {
            Debug.Log("[Notifications stand-in] CancelAll");
        }
    }
}
