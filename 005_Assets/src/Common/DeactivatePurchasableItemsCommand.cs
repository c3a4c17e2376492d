/*
 * Removes the purchasable items tied to one celebration from the aggregator and completes at once.
 * Unlike the activate command, it identifies the items only by the celebration type info.
 */
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.PurchasableItems;

namespace Common
{
    public class DeactivatePurchasableItemsCommand : Command
    {
        private readonly IPurchasableItemsAggregator _purchasableItemsAggregator;
        private readonly CelebrationTypeInfo _celebrationTypeInfo;

        public DeactivatePurchasableItemsCommand(IPurchasableItemsAggregator purchasableItemsAggregator, CelebrationTypeInfo celebrationTypeInfo)
        {
            _purchasableItemsAggregator = purchasableItemsAggregator;
            _celebrationTypeInfo = celebrationTypeInfo;
        }

        public override void Do()
        {
            _purchasableItemsAggregator.RemovePurchasableItems(_celebrationTypeInfo);
            OnDone();
        }
    }
}
