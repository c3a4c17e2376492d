/*
 * Pairs a list of celebration purchasable items with a story chain type. Both values are set only
 * by the constructor.
 */
using Match3Museum;
using System.Collections.Generic;

namespace Assets.scripts.Common.PurchasableItems
{
    public class PurchasableItemsInfo
    {
        public PurchasableItemsInfo(List<ICelebrationPurchasableItem> purchasableItemsList, StoryChainType storyChainType)
        {
            // The list is stored by reference, so later changes to the caller's list show through
            // here.
            PurchasableItemsList = purchasableItemsList;
            StoryChainType = storyChainType;
        }

        public List<ICelebrationPurchasableItem> PurchasableItemsList { get; private set; }

        public StoryChainType StoryChainType { get; private set; }
    }
}
