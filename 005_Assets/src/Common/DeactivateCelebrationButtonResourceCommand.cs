/*
 * Removes the event button info registered for the stored event source from the active event
 * resources manager. It calls OnDone straight away, so any command queued after it can start
 * within the same call.
 */
using Assets.scripts.Common.EventResources;

namespace Common
{
    public class DeactivateCelebrationButtonResourceCommand : Command
    {
        private readonly IActiveEventsResourcesManager _activeEventsResourcesManager;
        private readonly EventSources _eventSources;

        public DeactivateCelebrationButtonResourceCommand(IActiveEventsResourcesManager activeEventsResourcesManager, EventSources eventSources)
        {
            _activeEventsResourcesManager = activeEventsResourcesManager;
            _eventSources = eventSources;
        }

        public override void Do()
        {
            _activeEventsResourcesManager.RemoveEventButtonInfo(_eventSources);
            OnDone();
        }
    }
}
