// Stand-in for the local-notification plugin (a vendor plugin; its native side is not rebuilt):
// nothing reaches a device, each scheduled notification is recorded in Sent.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
    public enum NotificationExecuteMode
    {
        Inexact
    }

    public sealed class Notification
    {
        public int Id;
        public long Delay;
        public string Title;
        public string Message;
        public Color32 BgColor;
        public bool Sound;
        public bool Vibrate;
        public bool Lights;
        public string BigIcon;
        public NotificationExecuteMode ExecuteMode;
    }

    private static readonly List<Notification> s_Sent = new List<Notification>();

    /// <summary>Every notification scheduled so far, in order.</summary>
    public static IReadOnlyList<Notification> Sent => s_Sent;

    public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode)
    {
        s_Sent.Add(new Notification
        {
            Id = id, Delay = delay, Title = title, Message = message, BgColor = bgColor,
            Sound = sound, Vibrate = vibrate, Lights = lights, BigIcon = bigIcon, ExecuteMode = executeMode
        });
    }
}
