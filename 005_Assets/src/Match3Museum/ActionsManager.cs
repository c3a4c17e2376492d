/*
 * Holds the running offers and follows the save cycle: the repository-load event replaces the
 * list, and the before-saving event writes it back under one key. Init must run after loading. It
 * binds each offer to the shop item with the same product id, drops the offers left unbound, marks
 * the manager initialized and raises InitializedStateChanged. The cancel and reset calls remove
 * offers from the live list, so those removals reach the repository at the next save.
 */
using System;
using System.Collections.Generic;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// Keeps the running offers, saved under player_actions; Init binds each to its shop item and
    /// drops the ones whose product the shop no longer sells.
    /// </summary>
    public class ActionsManager : IActionsManager
    {
        private const string SaveKey = "player_actions";
        private readonly IShopManager _shopManager;
        private readonly List<ActionInProgress> _actions = new List<ActionInProgress>();

        public ActionsManager(IShopManager shopManager, ISaveManager saveManager, IGameInitializator gameInitializator)
        {
            _shopManager = shopManager;
            saveManager.BeforeSavingToRepository += HandleBeforeSaving;
            gameInitializator.UpdateGameStateFromRepository += HandleUpdateGameState;
        }

        public event EventHandler<EventArgsGeneric<ActionInProgress>> ActionPresented;
        public event EventHandler<EventArgsGeneric<bool>> InitializedStateChanged;

        public bool Initialized { get; private set; }

        public List<ActionInProgress> Actions => _actions;

        private void HandleUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // Cleared first so that a second load replaces the list instead of appending
            // duplicates.
            _actions.Clear();
            _actions.AddRange(e.SomeObject.GetArray<ActionInProgress>(SaveKey));
        }

        private void HandleBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            e.SomeObject.Put(SaveKey, _actions);
        }

        public void Init()
        {
            foreach (var action in _actions)
            {
                action.SetShopItem(FindItemWithProductId(action.GetID()));
            }
            // Runs after every offer is bound, so it drops each offer whose id matched no shop
            // item.
            _actions.RemoveAll(a => a.GetShopItem() == null);
            Initialized = true;
            InitializedStateChanged?.Invoke(this, new EventArgsGeneric<bool>(true));
        }

        public IShopItem FindItemWithProductId(string productId)
        {
            return _shopManager.FindItemWithProductId(productId);
        }

        /// <summary>
        /// Removes every offer that carries the check; the reason does not change what is removed.
        /// </summary>
        public void CancelAllActionsWithCheck(string checkType, string reason)
        {
            _actions.RemoveAll(a => a.HasCheck(checkType));
        }

        public void ResetAllActionsWithCheck(string checkName)
        {
            _actions.RemoveAll(a => a.HasCheck(checkName));
        }
    }
}
