/*
 * Registers purchasable items per celebration, each with a story chain type, two sprite postfixes
 * for incomplete and complete objectives, and a reward currency. It then lists them, counts the
 * bought ones, and checks, describes and handles a purchase by item name.
 */
using System;
using System.Collections.Generic;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Common;
using Match3Museum;

namespace Assets.scripts.Common.PurchasableItems
{
    public interface IPurchasableItemsAggregator
    {
        event EventHandler PurchasableItemsChanged;
        event EventHandler<EventArgsGeneric<CelebrationTypeInfo>> PurchasableItemBought;
        event EventHandler<EventArgsGeneric<CurrencyDiffMetaData, int>> EventPurchase;

        void AddPurchasableItems(
            StoryChainType storyChainType,
            CelebrationTypeInfo celebrationTypeInfo, 
            string spritePostfixForIncompleteObjectives, 
            string spritePostfixForCompleteObjectives,
            CurrencyItemType currencyRewardType);

        void RemovePurchasableItems(CelebrationTypeInfo celebrationTypeInfo);

        List<ICelebrationPurchasableItem> GetPurchasableItems(CelebrationTypeInfo celebrationTypeInfo);

        int CalculateBoughtPurchasableItems(CelebrationTypeInfo celebrationTypeInfo);

        /// <summary>
        /// These three methods share the item name key. EventPurchase carries a
        /// CurrencyDiffMetaData and an int, the same types as HandlePurchasedItem's metadata and
        /// price arguments.
        /// </summary>
        bool CanHandlePurchasedItem(string name);

        ObjectiveHandlerInfo GetHandlerPurchasedItemInfo(string name);

        void HandlePurchasedItem(string name, CurrencyDiffMetaData diffMetadata, int price);
    }
}
