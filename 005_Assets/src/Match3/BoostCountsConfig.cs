/*
 * Looks up the reward amount configured for a currency type in an Inspector-edited list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using UnityEngine;

namespace Match3
{
    [Serializable]
    public class BoostCount
    {
        public CurrencyItem Reward;
    }

    [Serializable]
    public class BoostCountsConfig : ScriptableObject, IBoostCountsConfig
    {
        [SerializeField] private List<BoostCount> _boostCounts = new List<BoostCount>();

        /// <summary>
        /// Returns the Amount of the first entry whose reward currency matches, or 0 if none
        /// matches. When entries repeat a currency, only the first one counts.
        /// </summary>
        public int GetCount(CurrencyItemType rewards)
        {
            if (_boostCounts.Any(item => item.Reward.CurrencyType == rewards))
                return _boostCounts.First(item => item.Reward.CurrencyType == rewards).Reward.Amount;

            return 0;
        }
    }
}
