/*
 * Subscribes to the shop manager's ready-to-purchase event when constructed, and gives each
 * delivered shop item a display filter. The filter hides only the item whose ID is "Double Snow".
 */
using System;
using System.Collections.Generic;
using Common;
using Fungus;
using EventHandler = System.EventHandler;

namespace Match3Museum
{
    public class TemporaryFixOfUnusedShopItems : ITemporaryFixOfUnusedShopItems
    {
        public event EventHandler CanShowItemChanged;
        private readonly IActionsManager _actionsManager;
        private readonly IFlowchart _flowchart;
        private bool _restoreInProgress;

        public TemporaryFixOfUnusedShopItems(IActionsManager actionsManager, IShopManager shopManager,
            IFlowchart flowchart)
        {
            _actionsManager = actionsManager;
            _flowchart = flowchart;
            // The filter is set when the shop manager raises this event, so items delivered before
            // construction get no filter from this class.
            shopManager.ShopItemsReadyToMakePurchase += OnShopItemsReadyToMakePurchase;
        }

        private void OnShopItemsReadyToMakePurchase(object sender, EventArgsGeneric<List<IShopItem>> e)
        {
            // Each item is cast to ShopItemBase, so any item not derived from it throws
            // InvalidCastException here.
            foreach (var list in e.SomeObject)
            {
                ((ShopItemBase)list).SetCanShowFilter(CanShow);
            }
        }

        private bool CanShow(IShopItem shopItem)
        {
            // The comparison is exact and case-sensitive, and every other ID returns true.
            return !(shopItem.ID == "Double Snow");
        }
    }
}
