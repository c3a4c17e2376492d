/*
 * A queued HUD command that, when run, looks up the resource description configured for one event
 * source. It removes the celebration currency info with that resource name from the HUD view, then
 * releases the binder entry for that event source.
 */
using Common;
using Match3Museum;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts.Common.EventResources;
using Assets.scripts.Common.HUD.UpdateHudActions;

namespace Assets.scripts.Common.HUD.UpdateHudCommands
{
    public class RemoveCelebrationCurrencyInfoCommand : BaseUpdateHudCommand
    {
        private readonly IActiveEventsResourcesConfig _activeEventsResourcesConfig;
        private readonly UIBinder<EventSources> _binder;
        private readonly EventSources _eventSources;

        public RemoveCelebrationCurrencyInfoCommand(IActiveEventsResourcesConfig activeEventsResourcesConfig, UIBinder<EventSources> binder, IHud hudView, EventSources eventSources) : 
            base(hudView)
        {
            _activeEventsResourcesConfig = activeEventsResourcesConfig;
            _binder = binder;
            _eventSources = eventSources;
        }

        public override void Do()
        {
            // The resource name is read from config when Do runs, not at construction, so it
            // reflects the config at execution time.
            var celebrationInfo = _activeEventsResourcesConfig.GetResourceDescriptionForEventSources(_eventSources);
            _hudView.RemoveCelebrationCurrencyInfo(celebrationInfo.ResourceName);
            _binder.Release(_eventSources, 0);
        }
    }
}
