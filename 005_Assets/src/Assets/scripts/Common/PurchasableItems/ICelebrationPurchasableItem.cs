using Common;
using Match3Museum;

namespace Assets.scripts.Common.PurchasableItems
{
    /// <summary>
    /// One item of a celebration that can be bought to complete a story objective.
    /// </summary>
    public interface ICelebrationPurchasableItem
    {
        /// <summary>
        /// The objective type the item completes.
        /// </summary>
        string Id { get; }

        StoryChainType StoryChainType { get; }

        CurrencyItem Price { get; }

        bool IsAvailableForPurchase { get; }

        bool IsBought { get; }

        void SetIsAvailableForPurchase(bool isAvailableForPurchase);

        void SetIsBought(bool isBought);
    }
}
