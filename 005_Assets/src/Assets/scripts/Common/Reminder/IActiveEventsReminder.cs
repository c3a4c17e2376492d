/*
 * Adds celebration reminders, removes them by Tag, and returns one reminder.
 */
using Common;

namespace Assets.scripts.Common.Reminder
{
    public interface IActiveEventsReminder
    {
        void AddReminder(CelebrationReminderInfo celebration);
        void RemoveReminder(Tag tag);
        CelebrationReminderInfo GetReminder();
    }
}
