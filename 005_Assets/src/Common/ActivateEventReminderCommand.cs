/*
 * Adds one celebration reminder to the active events reminder, then calls OnDone.
 * DeactivateEventReminderCommand removes it by the tag the factory also puts inside the reminder
 * info.
 */
using Assets.scripts.Common.Reminder;

namespace Common
{
	public class ActivateEventReminderCommand : Command
	{
		private readonly IActiveEventsReminder _activeEventsReminder;
		private readonly CelebrationReminderInfo _reminder;

		public ActivateEventReminderCommand(IActiveEventsReminder activeEventsReminder, CelebrationReminderInfo reminder)
		{
			_activeEventsReminder = activeEventsReminder;
			_reminder = reminder;
		}

		public override void Do()
		{
			_activeEventsReminder.AddReminder(_reminder);
			OnDone();
		}
	}
}
