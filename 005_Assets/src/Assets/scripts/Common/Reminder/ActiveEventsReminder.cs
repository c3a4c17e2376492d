/*
 * Stores celebration reminders in the order they were added and returns the most recently added
 * one. A duplicate, as judged by Contains, is rejected with a logged error. Removal drops every
 * reminder with the given tag.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using UnityEngine;

namespace Assets.scripts.Common.Reminder
{
    public class ActiveEventsReminder : IActiveEventsReminder
    {
        private readonly List<CelebrationReminderInfo> _reminders = new List<CelebrationReminderInfo>();

        public ActiveEventsReminder()
        {
        }

        public void AddReminder(CelebrationReminderInfo celebration)
        {
            if(_reminders.Contains(celebration))
            {
                Debug.LogError("You try to add existing reminder: " + celebration.CelebrationNameKey);
                return;
            }
            _reminders.Add(celebration);
        }

        public void RemoveReminder(Tag tag)
        {
            _reminders.RemoveAll(r => r.Tag == tag);
        }

        public CelebrationReminderInfo GetReminder()
        {
            // With no reminders this yields the type's default value.
            return _reminders.LastOrDefault();
        }
    }
}
