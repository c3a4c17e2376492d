/*
 * Removes the reminder stored under a tag from the active events reminder, then calls OnDone. The
 * factory passes the EventReminder tag it put into the reminder info when adding it.
 */
using Assets.scripts.Common.Reminder;
using Match3;

namespace Common
{
	public class DeactivateEventReminderCommand : Command
	{
		private readonly IActiveEventsReminder _activeEventsReminder;
		private readonly Tag _tag;

		public DeactivateEventReminderCommand(IActiveEventsReminder activeEventsReminder, Tag tag)
		{
			_activeEventsReminder = activeEventsReminder;
			_tag = tag;
		}

		public override void Do()
		{
			_activeEventsReminder.RemoveReminder(_tag);
			OnDone();
		}
	}
}
