// Stand-in for the game's platform wrapper of local notifications (its iOS and Android sides are
// not rebuilt): registering turns notifications on, a scheduled one goes to the plugin stand-in.
using UnityEngine;

namespace Match3Museum
{
    public class PlatformLocalNotification : IPlatformLocalNotification
    {
        public bool IsNotificationsEnabled { get; private set; }

        public void Register()
        {
            IsNotificationsEnabled = true;
        }

        public void CancelAllNotifications()
        {
        }

        public void ScheduleNotification(int id, string title, string description, int delay)
        {
            LocalNotification.SendNotification(id, delay, title, description, new Color32(0, 0, 0, 0), true, true, true, string.Empty,
                LocalNotification.NotificationExecuteMode.Inexact);
        }
    }
}
