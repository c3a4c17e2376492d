/*
 * Bundles a tag, the window to open, a currency type and a reward list into one value whose
 * properties are set only by the constructor.
 */
using System.Collections.Generic;
using Common;
using Match3Museum;

namespace Assets.scripts.Common.Carousel
{
    public class CarouselInfo
    {
        public CarouselInfo(Tag tag, 
            LogicAtomWindow window, 
            CurrencyItemType currencyType, 
            List<CurrencyItem> rewardList)
        {
            Tag = tag;
            Window = window;
            CurrencyType = currencyType;
            RewardList = rewardList;
        }

        public Tag Tag { get; private set; }

        public LogicAtomWindow Window { get; private set; }

        public CurrencyItemType CurrencyType { get; private set; }

        /// <summary>
        /// Holds the caller's list instance, so changes the caller makes to that list later also
        /// show here.
        /// </summary>
        public List<CurrencyItem> RewardList { get; private set; }
    }
}
