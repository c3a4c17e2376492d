using Common;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// One reward line of a tip: amount, currency and its image.
    /// </summary>
    public class TipRewardWithImageInfo
    {
        public TipRewardWithImageInfo(int amount, Sprite sprite, CurrencyItemType currencyType)
        {
            Amount = amount;
            Sprite = sprite;
            CurrencyType = currencyType;
        }

        public int Amount { get; private set; }

        public Sprite Sprite { get; private set; }

        public CurrencyItemType CurrencyType { get; private set; }
    }
}
