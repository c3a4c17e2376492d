/*
 * Static currency lists for analytics events: coins and stars go into currency balance events, and
 * only coins go into the Sofr purchase events.
 */
using System.Collections.Generic;

namespace Common
{
    public static class WalletAnalyticsHelper
    {
        /// <summary>
        /// These are public, non-readonly static lists, so any code that changes them alters what
        /// every later reader sees.
        /// </summary>
        public static List<CurrencyItemType> CurrenciesForCurrencyBalanceEvents = new List<CurrencyItemType>
        {
            CurrencyItemType.Coins,
            CurrencyItemType.Stars
        };

        public static List<CurrencyItemType> CurrenciesForSofrPurchaseEvents = new List<CurrencyItemType>
        {
            CurrencyItemType.Coins
        };
    }
}
