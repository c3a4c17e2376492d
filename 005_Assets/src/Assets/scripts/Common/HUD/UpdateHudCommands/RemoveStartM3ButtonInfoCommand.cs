/*
 * Paired HUD commands for the start-M3 button of one event source, both keyed by the start-M3
 * resource description from config. The add command loads the prefab, adds it to the HUD together
 * with the description's additional registrable event sources, then binds the click action. The
 * remove command takes the entry out of the HUD and releases the binder entry.
 */
using Common;
using Match3Museum;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts.Common.EventResources;
using Assets.scripts.Common.HUD.UpdateHudActions;

namespace Assets.scripts.Common.HUD.UpdateHudCommands
{
    public class RemoveStartM3ButtonInfoCommand : BaseUpdateHudCommand
    {
        private readonly IActiveEventsResourcesConfig _activeEventsResourcesConfig;
        private readonly UIBinder<EventSources> _binder;
        private readonly EventSources _eventSources;

        public RemoveStartM3ButtonInfoCommand(IActiveEventsResourcesConfig activeEventsResourcesConfig, UIBinder<EventSources> binder, IHud hudView, EventSources eventSources) : 
            base(hudView)
        {
            _activeEventsResourcesConfig = activeEventsResourcesConfig;
            _binder = binder;
            _eventSources = eventSources;
        }

        public override void Do()
        {
            // Same lookup as AddStartM3ButtonInfoCommand, so the resource name matches the one the
            // entry was added with.
            var celebrationInfo = _activeEventsResourcesConfig.GetStartM3ResourceDescriptionForEventSources(_eventSources);
            _hudView.RemoveCelebrationStartM3Info(_eventSources, celebrationInfo.ResourceName);
            _binder.Release(_eventSources, 0);
        }
    }

    public class AddStartM3ButtonInfoCommand : BaseUpdateHudCommand
    {
        private readonly IActiveEventsResourcesConfig _activeEventsResourcesConfig;
        private readonly IResourcesManager _resourcesManager;
        private readonly UIBinder<EventSources> _binder;
        private readonly EventSources _eventSources;
        private readonly System.Func<string, string, bool> _checkBlockedButtons;
        private readonly System.Action<int> _action;
        private readonly System.Collections.Generic.Dictionary<EventSources, int> _dictionary;

        public AddStartM3ButtonInfoCommand(IActiveEventsResourcesConfig activeEventsResourcesConfig, IResourcesManager resourcesManager, UIBinder<EventSources> binder, IHud hudView, EventSources eventSources, System.Func<string, string, bool> checkBlockedButtons, System.Action<int> action, System.Collections.Generic.Dictionary<EventSources, int> dictionary) :
            base(hudView)
        {
            _activeEventsResourcesConfig = activeEventsResourcesConfig;
            _resourcesManager = resourcesManager;
            _binder = binder;
            _eventSources = eventSources;
            _checkBlockedButtons = checkBlockedButtons;
            _action = action;
            _dictionary = dictionary;
        }

        public override void Do()
        {
            var celebrationInfo = _activeEventsResourcesConfig.GetStartM3ResourceDescriptionForEventSources(_eventSources);
            var resource = _resourcesManager.LoadResource<UnityEngine.GameObject>(celebrationInfo.ResourceName);
            // The entry is added to the HUD before its action is bound to the binder.
            _hudView.AddCelebrationStartM3Info(_eventSources, celebrationInfo.AdditionalRegistrableEventSources, resource);
            // The check delegate, click action and dictionary pass through unchanged; this command
            // only holds them between construction and Do.
            _binder.BindAction(_eventSources, _checkBlockedButtons, _action, 0, _dictionary);
        }
    }
}
