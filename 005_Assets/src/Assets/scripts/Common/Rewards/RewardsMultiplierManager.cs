/*
 * Holds reward multipliers per currency type in memory and announces each change through
 * MultiplierChanged. The event carries the currency and true when a multiplier is set or false
 * when it is removed. A currency with no entry reads as the default multiplier of 1, so callers
 * can always multiply by the result.
 */
using System;
using System.Collections.Generic;
using Common;

namespace Assets.scripts.Common.Rewards
{
    public class RewardsMultiplierManager : IRewardsMultiplierManager
    {
        public RewardsMultiplierManager()
        {
        }

        private Dictionary<CurrencyItemType, int> _multiplierDictionary = new Dictionary<CurrencyItemType, int>();

        public event EventHandler<EventArgsGeneric<CurrencyItemType, bool>> MultiplierChanged;

        public void AddMultiplier(CurrencyItemType currencyItemType, int multiplier)
        {
            // The indexer replaces any value already stored, so setting a multiplier twice keeps
            // only the last one and raises the event twice.
            _multiplierDictionary[currencyItemType] = multiplier;
            OnMultiplierChanged(currencyItemType, true);
        }

        public void RemoveMultiplier(CurrencyItemType currencyItemType)
        {
            _multiplierDictionary.Remove(currencyItemType);
            // The event is raised with false even when no multiplier was stored for this currency.
            OnMultiplierChanged(currencyItemType, false);
        }

        public bool HasMultiplier(CurrencyItemType currencyItemType)
        {
            return _multiplierDictionary.ContainsKey(currencyItemType);
        }

        public int GetMultiplier(CurrencyItemType currencyItemType)
        {
            // With 2 stored for a currency this returns 2; with nothing stored it returns 1.
            if(HasMultiplier(currencyItemType))
            {
                return _multiplierDictionary[currencyItemType];
            }

            return GetDefaultMultiplier();
        }

        public int GetDefaultMultiplier()
        {
            return 1;
        }

        private void OnMultiplierChanged(CurrencyItemType currencyItemType, bool added)
        {
            // Copying to a local first means a handler unsubscribing between the null check and
            // the call cannot cause a null call.
            var handler = MultiplierChanged;
            if(handler != null)
                handler(this, new EventArgsGeneric<CurrencyItemType, bool>(currencyItemType, added));
        }
    }
}
