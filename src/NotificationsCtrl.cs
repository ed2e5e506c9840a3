using System;
using UnityEngine;
using Assets.SimpleAndroidNotifications;

/// <summary>
/// Schedules the reminder notification. The server settings choose whether it is sent, after how
/// many seconds and its text; the player's notifications switch can turn it off.
/// </summary>
public class NotificationsCtrl : MonoBehaviour
{
    public static NotificationsCtrl instance;

    /// <summary>
    /// Last values from the server settings, kept so the settings switch can reschedule with them.
    /// The defaults match the built-in settings.
    /// </summary>
    public string active = "true";
    public int frequencySeconds = 86400;
    public string title = "Hey, your business needs you!";
    public string message = "Craft, build and expand!";

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void InitNotifications(string _active, int _frequencySeconds, string _title, string _message)
    {
        active = _active;
        frequencySeconds = _frequencySeconds;
        title = _title;
        message = _message;

        InitNotifications();
    }

    /// <summary>
    /// Any earlier reminder is cancelled first, so each call leaves at most one, due
    /// frequencySeconds from now.
    /// </summary>
    public void InitNotifications()
    {
        NotificationManager.CancelAll();

        if (!GameCtrl.instance.data.playerSettings.notifications)
            return;
        if (active != "true")
            return;

        NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(frequencySeconds), title, message);
    }
}
