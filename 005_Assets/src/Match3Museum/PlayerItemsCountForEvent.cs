/*
 * Counts the bought items among the purchasable items tied to one celebration type and hands that
 * count to the base class's PassedWith. Any purchase the aggregator reports triggers a change,
 * even for items of another celebration, and Passed then recounts.
 */
using System;
using System.Linq;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts;
using Assets.scripts.Common.PurchasableItems;
using UnityEngine;

namespace Match3Museum
{
    public class PlayerItemsCountForEvent:CheckBase
    {
        private readonly IPurchasableItemsAggregator _purchasableItemsAggregator;
        private readonly CelebrationTypeInfo _celebrationTypeInfo;

        public PlayerItemsCountForEvent(IPurchasableItemsAggregator purchasableItemsAggregator, CheckData checkData, CelebrationTypeInfo celebrationTypeInfo) : base(checkData)
        {
            _purchasableItemsAggregator = purchasableItemsAggregator;
            _celebrationTypeInfo = celebrationTypeInfo;
        }

        public override bool Passed()
        {
            // The count is recomputed on each call rather than tracked from purchase events, so it
            // also includes purchases made before Subscribe.
            return PassedWith(_purchasableItemsAggregator.GetPurchasableItems(_celebrationTypeInfo).FindAll(i => i.IsBought).Count);
        }

        public override void Subscribe()
        {
            _purchasableItemsAggregator.PurchasableItemBought += OnPurchasableItemsBought;
        }

        public override void Unsubscribe()
        {
            _purchasableItemsAggregator.PurchasableItemBought -= OnPurchasableItemsBought;
        }

        private void OnPurchasableItemsBought(object sender, EventArgs e)
        {
            OnChanged();
        }
    }
}
