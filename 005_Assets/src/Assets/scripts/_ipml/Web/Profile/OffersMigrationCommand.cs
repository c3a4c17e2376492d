/*
 * Rewrites the saved list of in-progress player actions under "player_actions" when any of them
 * matches a shop-manager product ID. In that case each action is re-linked to the item the actions
 * manager finds for its ID, actions left without an item are dropped, and the list is serialized
 * back under the same key. IsMigrationNeeded applies the same shop-manager test, and Done is
 * raised with the save dictionary whether or not anything was rewritten.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Match3Museum;

namespace Assets.scripts._ipml.Web.Profile
{
    public class OffersMigrationCommand : ISaveMigrationCommand
    {
        private readonly IShopManager _shopManager;
        private readonly IActionsManager _actionsManager;

        public OffersMigrationCommand(IShopManager shopManager, IActionsManager actionsManager)
        {
            _shopManager = shopManager;
            _actionsManager = actionsManager;
        }

        public event EventHandler<EventArgsGeneric<Dictionary<string, object>>> Done;

        public void Do(Dictionary<string, object> save)
        {
            if (save.ContainsKey("player_actions"))
            {
                var savedPlayerActions = ParseUtils.ParseRepositoriesList<ActionInProgress>("player_actions", save);
                // If no saved action resolves in the shop manager, the entry is left exactly as it
                // was.
                if (savedPlayerActions.Any(t => _shopManager.FindItemWithProductId(t.GetID()) != null))
                {
                    foreach (var t in savedPlayerActions)
                    {
                        var item = _actionsManager.FindItemWithProductId(t.GetID());
                        t.SetShopItem(item);
                    }

                    // Drops actions whose ID the actions manager could not resolve, so the
                    // rewritten list can be shorter than the saved one.
                    savedPlayerActions.RemoveAll(t => t.GetShopItem() == null);
                    save.Remove("player_actions");
                    ParseUtils.SerializeRepositoriesList("player_actions", save, savedPlayerActions);
                }
            }

            OnDone(new EventArgsGeneric<Dictionary<string, object>>(save));
        }

        public bool IsMigrationNeeded(Dictionary<string, object> save)
        {
            var savedPlayerActions = ParseUtils.ParseRepositoriesList<ActionInProgress>("player_actions", save);
            return savedPlayerActions.Any(t => _shopManager.FindItemWithProductId(t.GetID()) != null);
        }

        protected virtual void OnDone(EventArgsGeneric<Dictionary<string, object>> e)
        {
            var handler = Done;
            if (handler != null) handler(this, e);
        }
    }
}
