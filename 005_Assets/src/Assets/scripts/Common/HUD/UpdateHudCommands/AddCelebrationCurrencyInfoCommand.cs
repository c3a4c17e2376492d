/*
 * Adds a HUD element for one event source's celebration currency and wires up its button. Do first
 * resolves the source's resource description and loads the GameObject named there. It then hands
 * that object to the view and finally binds an action that reports the description's currency item
 * type. Nothing is loaded or bound until Do is called.
 */
using Assets.scripts.Common.EventResources;
using Assets.scripts.Common.HUD.UpdateHudActions;
using Common;
using Match3Museum;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.scripts.Common.HUD.UpdateHudCommands
{
    public class AddCelebrationCurrencyInfoCommand : BaseUpdateHudCommand
    {
        private readonly IActiveEventsResourcesConfig _activeEventsResourcesConfig;
        private readonly IResourcesManager _resourcesManager;
        private readonly UIBinder<EventSources> _binder;
        private readonly EventSources _eventSources;
        private readonly Func<string, string, bool> _checkBlockedButtons;
        private readonly Action<CurrencyItemType> _action;
        private readonly Dictionary<EventSources, int> _dictionary;
        /// <summary>
        /// Every dependency is captured here, and none of them is read or resolved until Do runs.
        /// </summary>
        public AddCelebrationCurrencyInfoCommand(IActiveEventsResourcesConfig activeEventsResourcesConfig, IResourcesManager resourcesManager, UIBinder<EventSources> binder, IHud hudView, EventSources eventSources, Func<string, string, bool> checkBlockedButtons, Action<CurrencyItemType> action, Dictionary<EventSources, int> dictionary) : base(hudView)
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
            ActiveEventsResourcesInfo resourceDescription = _activeEventsResourcesConfig.GetResourceDescriptionForEventSources(_eventSources);
            GameObject groupGO = _resourcesManager.LoadResource<GameObject>(resourceDescription.ResourceName);
            _hudView.AddCelebrationCurrencyInfo(_eventSources, groupGO);
            // The lambda ignores its int argument and calls _action with the item type taken from
            // the captured description. The reported currency therefore comes from the config, not
            // from the binder. The binding is registered only after the group has been added to
            // the view.
            _binder.BindAction(_eventSources, _checkBlockedButtons, (int x) => _action.Invoke(resourceDescription.ItemType), 0, _dictionary);
        }
    }
}
