// Stand-in for the Android local-notification plug-in: keeps and prints the scheduled notifications; nothing reaches a phone.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Bell, Clock, Event, Heart, Message, Star }
}

public static class LocalNotification
{
    public class Action
    {
        public string Identifier;
        public string Title;
    }

    public struct Scheduled
    {
        public int Id;
        public TimeSpan Delay;
        public string Title;
        public string Message;
    }

    public static readonly List<Scheduled> Notifications = new List<Scheduled>();

    /// <summary>
    /// Icon colour, sound, vibration, lights, icons, channel and actions are ignored here, unlike
    /// the plug-in, which uses them to build the Android notification.
    /// </summary>
    public static int SendNotification(int id, TimeSpan delay, string title, string message, Color32 smallIconColor, bool sound = true, bool vibrate = true, bool lights = true,
        string bigIcon = "", string soundName = null, string channel = "default", params Action[] actions)
    {
        delay = TimeSpan.FromSeconds(Math.Round(delay.TotalSeconds));
        Notifications.Add(new Scheduled { Id = id, Delay = delay, Title = title, Message = message });
        Debug.Log("Notification scheduled: " + id + " in " + delay + ": " + title + " - " + message);
        return id;
    }

    public static void ClearNotifications()
    {
        Notifications.Clear();
        Debug.Log("Notifications cleared");
    }
}
