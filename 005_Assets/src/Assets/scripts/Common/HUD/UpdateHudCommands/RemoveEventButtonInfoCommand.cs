/*
 * Paired HUD commands that attach and detach a celebration button for one event source.
 * AddEventButtonInfoCommand loads the configured prefab, picks a celebration of the controller's
 * type, adds it to the HUD, connects the controller to the matching HUD entry and binds its
 * actions. RemoveEventButtonInfoCommand undoes this: hide, remove from the HUD, detach, unbind.
 * Both take the resource name from the same event-resource description, which ties the added and
 * removed HUD entries together.
 */
using Common;
using Match3Museum;
using System;
using System.Linq;
using Assets.scripts.Common.EventResources;
using Assets.scripts.Common.HUD.UpdateHudActions;
using Assets.scripts.Common.States;

namespace Assets.scripts.Common.HUD.UpdateHudCommands
{
    public class RemoveEventButtonInfoCommand : BaseUpdateHudCommand
    {
        private readonly IActiveEventsResourcesConfig _activeEventsResourcesConfig;
        private readonly UIBinder<EventSources> _binder;
        private readonly EventSources _eventSources;
        private readonly ICelebrationButtonController _celebrationButtonController;

        public RemoveEventButtonInfoCommand(IActiveEventsResourcesConfig activeEventsResourcesConfig, UIBinder<EventSources> binder, IHud hudView, EventSources eventSources, ICelebrationButtonController celebrationButtonController) :
            base(hudView)
        {
            _activeEventsResourcesConfig = activeEventsResourcesConfig;
            _binder = binder;
            _eventSources = eventSources;
            _celebrationButtonController = celebrationButtonController;
        }

        public override void Do()
        {
            // Uses the same lookup as the add command, so the name passed to
            // RemoveCelebrationEventInfo matches the one the entry was added with.
            var celebrationInfo = _activeEventsResourcesConfig.GetEventResourceDescriptionForEventSources(_eventSources);
            // The button is hidden while the view is still attached, before the HUD entry is
            // removed and the view detached.
            _celebrationButtonController.HideButton();
            _hudView.RemoveCelebrationEventInfo(_eventSources, celebrationInfo.ResourceName);
            _celebrationButtonController.DetachView();
            _celebrationButtonController.UnbindActions(_binder);
        }
    }

    public class AddEventButtonInfoCommand : BaseUpdateHudCommand
    {
        private readonly IActiveEventsResourcesConfig _activeEventsResourcesConfig;
        private readonly IResourcesManager _resourcesManager;
        private readonly UIBinder<EventSources> _binder;
        private readonly EventSources _eventSources;
        private readonly ICelebrationButtonController _celebrationButtonController;
        private readonly IImprovedCelebrationsManager _celebrationsManager;
        private readonly System.Collections.Generic.Dictionary<EventSources, int> _dictionary;

        public AddEventButtonInfoCommand(IActiveEventsResourcesConfig activeEventsResourcesConfig, IResourcesManager resourcesManager, UIBinder<EventSources> binder, IHud hudView, EventSources eventSources, ICelebrationButtonController celebrationButtonController, System.Collections.Generic.Dictionary<EventSources, int> dictionary, IImprovedCelebrationsManager celebrationsManager) :
            base(hudView)
        {
            _activeEventsResourcesConfig = activeEventsResourcesConfig;
            _resourcesManager = resourcesManager;
            _binder = binder;
            _eventSources = eventSources;
            _celebrationButtonController = celebrationButtonController;
            _dictionary = dictionary;
            _celebrationsManager = celebrationsManager;
        }

        public override void Do()
        {
            var celebrationInfo = _activeEventsResourcesConfig.GetEventResourceDescriptionForEventSources(_eventSources);
            // The prefab is loaded before the celebration lookup, so it is loaded even when no
            // matching celebration exists and Do returns early.
            var resource = _resourcesManager.LoadResource<UnityEngine.GameObject>(celebrationInfo.ResourceName);
            var celebrations = _celebrationsManager.Celebrations;

            // An active celebration of the controller's type is preferred; only if none is active
            // is the first one of that type in any state taken. With an ended and an active entry
            // of the same type, the active one wins whatever the list order.
            var celebration = celebrations.FirstOrDefault(c => (c.Type == _celebrationButtonController.CelebrationType) && CelebrationStatesUtils.IsActive(c.CurrentState));

            if (celebration == null)
                celebration =
                    celebrations.FirstOrDefault(c => c.Type == _celebrationButtonController.CelebrationType);

            if (celebration == null)
            {
                return;
            }

            _hudView.AddCelebrationEventInfo(_eventSources, celebration.Type, resource);
            _celebrationButtonController.SetCelebration(celebration);
            // The view is the first HUD event entry with this event source, added by
            // AddCelebrationEventInfo just above; with no match, FirstOrDefault passes null.
            _celebrationButtonController.AttachView(_hudView.EventList.FirstOrDefault(t => t.EventSources == _eventSources));
            // Hidden before PostBindActions and shown again only after it, so the button becomes
            // visible with its actions already bound.
            _celebrationButtonController.HideButton();
            _celebrationButtonController.PostBindActions(_binder, _dictionary);
            _celebrationButtonController.ShowButton();
        }
    }
}
