/*
 * Removes the celebration currency info registered for the stored event source from the active
 * event resources manager. It then calls OnDone synchronously, so the command finishes within the
 * Do call.
 */
using Assets.scripts.Common.EventResources;

namespace Common
{
    public class DeactivateCelebrationCurrencyResourceCommand : Command
    {
        private readonly IActiveEventsResourcesManager _activeEventsResourcesManager;
        private readonly EventSources _eventSources;

        public DeactivateCelebrationCurrencyResourceCommand(IActiveEventsResourcesManager activeEventsResourcesManager, EventSources eventSources)
        {
            _activeEventsResourcesManager = activeEventsResourcesManager;
            _eventSources = eventSources;
        }

        public override void Do()
        {
            _activeEventsResourcesManager.RemoveCelebrationCurrencyInfo(_eventSources);
            OnDone();
        }
    }
}
