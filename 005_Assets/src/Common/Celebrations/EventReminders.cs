/*
 * Holds the key string naming the restoration event reminder.
 */
namespace Common.Celebrations
{
    public static class EventReminders
    {
        public const string RestorationEventReminder = "restoration_event_reminder";
    }
}
