/*
 * Registers an event button entry for one EventSources value with the active events resources
 * manager, then calls OnDone. The factory passes HUD_OPEN_HALLOWEEN here in both its run and
 * last-call states.
 */
using Assets.scripts.Common.EventResources;

namespace Common
{
	public class ActivateCelebrationButtonResourceCommand : Command
	{
		private readonly IActiveEventsResourcesManager _activeEventsResourcesManager;
		private readonly EventSources _eventSources;

		public ActivateCelebrationButtonResourceCommand(IActiveEventsResourcesManager activeEventsResourcesManager,
			EventSources eventSources)
		{
			_activeEventsResourcesManager = activeEventsResourcesManager;
			_eventSources = eventSources;
		}

		public override void Do()
		{
			_activeEventsResourcesManager.AddEventButtonInfo(_eventSources);
			OnDone();
		}
	}
}
