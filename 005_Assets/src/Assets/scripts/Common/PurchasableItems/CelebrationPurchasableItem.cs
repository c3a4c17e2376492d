/*
 * Holds one event item's id, price and story chain, fixed at construction, and two flags that stay
 * false until their setters are called.
 */
using Common;

namespace Match3Museum
{
    /// <summary>
    /// A story objective an event sells for the event's currency.
    /// </summary>
    public class CelebrationPurchasableItem : ICelebrationPurchasableItem
    {
        public CelebrationPurchasableItem(int price, string shortDescriptionKey, string shortDescription,
            CurrencyItemType currencyType, string id, StoryChainType storyChainType,
            string spritePostfixForIncompleteObjectives, string spritePostfixForCompleteObjectives)
        {
            // The price pairs the currency type with the amount; for example, a price of 50 in the
            // event currency gives a 50-unit item of that currency.
            Price = new CurrencyItem(currencyType, price);
            Id = id;
            StoryChainType = storyChainType;
        }

        public string Id { get; private set; }
        public CurrencyItem Price { get; private set; }
        public StoryChainType StoryChainType { get; private set; }
        public bool IsBought { get; private set; }
        public bool IsAvailableForPurchase { get; private set; }

        /// <summary>
        /// The setters only store the flag; they don't check availability and don't change Price.
        /// </summary>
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
