/*
 * Registers celebration currency info for one EventSources value with the active events resources
 * manager, then calls OnDone. The factory uses HUD_ADD_BATS here and in the matching deactivate
 * command at ending.
 */
using Assets.scripts.Common.EventResources;

namespace Common
{
	public class ActivateCelebrationCurrencyResourceCommand : Command
	{
		private readonly IActiveEventsResourcesManager _activeEventsResourcesManager;
		private readonly EventSources _eventSources;

		public ActivateCelebrationCurrencyResourceCommand(IActiveEventsResourcesManager activeEventsResourcesManager,
			EventSources eventSources)
		{
			_activeEventsResourcesManager = activeEventsResourcesManager;
			_eventSources = eventSources;
		}

		public override void Do()
		{
			_activeEventsResourcesManager.AddCelebrationCurrencyInfo(_eventSources);
			OnDone();
		}
	}
}
