/*
 * Immutable per-item options: an amount, a custom name, a price, a reward flag and a tracking
 * name. The two shorter constructors forward to the full one and fill the rest with defaults.
 */
using Common;

namespace Match3Museum
{
    public class SoftItemUserData
    {
        /// <summary>
        /// Each read builds a new instance with amount 0, an empty name and no price, so callers
        /// never share one object.
        /// </summary>
        public static SoftItemUserData Default
        {
            get { return new SoftItemUserData(0, string.Empty, (CurrencyItem) null); }
        }

        public SoftItemUserData(int amount, string customName, CurrencyItem customPrice, bool customReward = false, string customTrackingName = null)
        {
            Amount = amount;
            CustomName = customName;
            CustomPrice = customPrice;
            CustomTrackingName = customTrackingName;
            CustomReward = customReward;
        }

        /// <summary>
        /// The amount-only form leaves the name empty and the price null.
        /// </summary>
        public SoftItemUserData(int amount, bool customReward = false, string customTrackingName = null)
            : this(amount, string.Empty, null, customReward, customTrackingName)
        {
        }

        /// <summary>
        /// The name-and-price form fixes the amount at 0.
        /// </summary>
        public SoftItemUserData(string customName, CurrencyItem customPrice, bool customReward = false, string customTrackingName = null)
            : this(0, customName, customPrice, customReward, customTrackingName)
        {
        }

        public int Amount { get; private set; }
        public string CustomName { get; private set; }
        public CurrencyItem CustomPrice { get; private set; }
        public bool CustomReward { get; private set; }
        public string CustomTrackingName { get; private set; }
    }
}
