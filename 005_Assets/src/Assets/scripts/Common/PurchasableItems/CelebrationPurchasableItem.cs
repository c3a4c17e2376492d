using Common;
using Match3Museum;

namespace Assets.scripts.Common.PurchasableItems
{
    /// <summary>
    /// A purchasable item built from one level of a celebration's story chain; the aggregator sets
    /// the availability and bought flags.
    /// </summary>
    public class CelebrationPurchasableItem : ICelebrationPurchasableItem
    {
        public CelebrationPurchasableItem(int price, string shortDescriptionKey, string shortDescription,
            CurrencyItemType currencyType, string id, StoryChainType storyChainType,
            string spritePostfixForIncompleteObjectives, string spritePostfixForCompleteObjectives)
        {
            Price = new CurrencyItem(currencyType, price);
            ShortDescriptionKey = shortDescriptionKey;
            ShortDescription = shortDescription;
            Id = id;
            StoryChainType = storyChainType;
            SpritePostfixForIncompleteObjectives = spritePostfixForIncompleteObjectives;
            SpritePostfixForCompleteObjectives = spritePostfixForCompleteObjectives;
        }

        public string Id { get; private set; }

        public StoryChainType StoryChainType { get; private set; }

        public CurrencyItem Price { get; private set; }

        public string ShortDescriptionKey { get; private set; }

        public string ShortDescription { get; private set; }

        public string SpritePostfixForIncompleteObjectives { get; private set; }

        public string SpritePostfixForCompleteObjectives { get; private set; }

        public bool IsAvailableForPurchase { get; private set; }

        public bool IsBought { get; private set; }

        public void SetIsAvailableForPurchase(bool isAvailableForPurchase)
        {
            IsAvailableForPurchase = isAvailableForPurchase;
        }

        public void SetIsBought(bool isBought)
        {
            IsBought = isBought;
        }
    }
}
