using Common;

namespace Match3Museum
{
    /// <summary>
    /// A story objective an event sells: its price in the event's currency and the sprites for an
    /// objective still to do or done.
    /// </summary>
    public class CelebrationPurchasableItem : ICelebrationPurchasableItem
    {
        public CelebrationPurchasableItem(int price, string shortDescriptionKey, string shortDescription,
            CurrencyItemType currencyType, string id, StoryChainType storyChainType,
            string spritePostfixForIncompleteObjectives, string spritePostfixForCompleteObjectives)
        {
            Price = price;
            ShortDescriptionKey = shortDescriptionKey;
            ShortDescription = shortDescription;
            CurrencyType = currencyType;
            Id = id;
            StoryChainType = storyChainType;
            SpritePostfixForIncompleteObjectives = spritePostfixForIncompleteObjectives;
            SpritePostfixForCompleteObjectives = spritePostfixForCompleteObjectives;
        }

        public string Id { get; private set; }
        public int Price { get; private set; }
        public string ShortDescriptionKey { get; private set; }
        public string ShortDescription { get; private set; }
        public CurrencyItemType CurrencyType { get; private set; }
        public StoryChainType StoryChainType { get; private set; }
        public string SpritePostfixForIncompleteObjectives { get; private set; }
        public string SpritePostfixForCompleteObjectives { get; private set; }
        public bool IsBought { get; private set; }
        public bool IsAvailableForPurchase { get; private set; }

        public void SetIsBought(bool isBought)
        {
            IsBought = isBought;
        }

        public void SetIsAvailableForPurchase(bool isAvailableForPurchase)
        {
            IsAvailableForPurchase = isAvailableForPurchase;
        }
    }
}
