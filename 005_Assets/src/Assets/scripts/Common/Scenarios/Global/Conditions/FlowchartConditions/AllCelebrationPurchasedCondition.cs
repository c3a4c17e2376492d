/*
 * Becomes satisfiable once every purchasable item tied to one celebration type is bought. Each
 * PurchasableItemBought event from the aggregator triggers a new query of that type's items and a
 * recheck.
 */
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.PurchasableItems;
using Common;
using Match3Museum;
using System;
using System.Linq;

namespace Assets.scripts.Common.Scenarios.Global.Conditions.FlowchartConditions
{
    public class AllCelebrationPurchasedCondition : ScenarioCondition
    {
        private readonly IPurchasableItemsAggregator _purchasableItemsAggregator;
        private readonly CelebrationTypeInfo _celebrationTypeInfo;

        public AllCelebrationPurchasedCondition(IPurchasableItemsAggregator purchasableItemsAggregator,
            CelebrationTypeInfo celebrationTypeInfo)
        {
            _purchasableItemsAggregator = purchasableItemsAggregator;
            _celebrationTypeInfo = celebrationTypeInfo;
        }

        public override void StartListen()
        {
            _purchasableItemsAggregator.PurchasableItemBought += HandlePurchasableItemBought;
            base.StartListen();
        }

        /// <summary>
        /// Any purchase triggers the recheck, even one for a different celebration type; the query
        /// below filters by type.
        /// </summary>
        private void HandlePurchasableItemBought(object sender, EventArgs e)
        {
            CheckExecuteStatus();
        }

        public override void StopListen()
        {
            base.StopListen();
            _purchasableItemsAggregator.PurchasableItemBought -= HandlePurchasableItemBought;
        }

        protected override void CheckExecuteStatus()
        {
            var purchasableItems = _purchasableItemsAggregator.GetPurchasableItems(_celebrationTypeInfo);
            // All returns true on an empty collection, so a celebration with no purchasable items
            // counts as fully purchased.
            CanExecute = purchasableItems.All(p => p.IsBought);
        }
    }
}
