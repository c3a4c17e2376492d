using Common;

namespace Match3Museum
{
    /// <summary>
    /// An event's purchasable item: one story objective sold for the event's currency.
    /// </summary>
    public interface ICelebrationPurchasableItem
    {
        string Id { get; }
        CurrencyItem Price { get; }
        bool IsBought { get; }
        bool IsAvailableForPurchase { get; }
        StoryChainType StoryChainType { get; }

        void SetIsBought(bool isBought);
        void SetIsAvailableForPurchase(bool isAvailableForPurchase);
    }
}
