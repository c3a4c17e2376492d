/*
 * Platform notification contract to register, schedule by id with title, text and delay, cancel
 * all, and query whether notifications are enabled.
 */
namespace Match3Museum
{
	public interface IPlatformLocalNotification
    {
        void Register();

        void CancelAllNotifications();

        void ScheduleNotification(int id, string title, string description, int delay);

        bool IsNotificationsEnabled { get; }
    }
}
