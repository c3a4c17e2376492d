/*
 * Serialized currency table that resolves a currency name, or one of its aliases, to the same
 * `CurrencyDescription` entry. `GetCurrencyDescription` is the core lookup, and
 * `GetConvertedRewards` and `GetSpriteName` are built on it. `HasCurrency` runs the same two-stage
 * test but does not log. Lookups follow list order, so the first matching entry wins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Common
{
    public class CurrencyConfig : ScriptableObject, ICurrencyConfig
    {
        /// <summary>
        /// Edited in the Unity inspector. Every lookup below scans this list linearly.
        /// </summary>
        [SerializeField]
        private List<CurrencyDescription> _currencyDescriptionList;

        [SerializeField]
        private List<string> _rewardNameList;

        public IEnumerable<string> CurrencyNames
        {
            get
            {
                return _currencyDescriptionList.Select(t => t.Name);
            }
        }

        /// <summary>
        /// Exact `Name` matches take priority over aliases. For example, if "gold" is no entry's
        /// `Name` but is an alias of the "coins" entry, the "coins" entry is returned. Returns null
        /// and logs an error when neither stage matches.
        /// </summary>
        public CurrencyDescription GetCurrencyDescription(string currencyName)
        {
            var currencyDescription = _currencyDescriptionList.FirstOrDefault(t => t.Name == currencyName);
            if (currencyDescription != null)
            {
                return currencyDescription;
            }

            currencyDescription = _currencyDescriptionList.FirstOrDefault(t => t.AliasesList.Contains(currencyName));
            if (currencyDescription != null)
            {
                return currencyDescription;
            }
            
            Debug.LogError($"CurrencyDescription is not found for currencyName = {currencyName}");
            return null;
        }

        public bool HasCurrency(string currencyName)
        {
            return _currencyDescriptionList.Any(t => t.Name == currencyName) || _currencyDescriptionList.Any(t => t.AliasesList.Contains(currencyName));
        }

        /// <summary>
        /// Rewrites reward keys to canonical names and drops unknown keys, each of which is logged.
        /// Dictionary.Add throws if two input keys resolve to one name, such as "coins" and its
        /// alias "gold" both being present.
        /// </summary>
        public Dictionary<string, object> GetConvertedRewards(Dictionary<string, object> notFixedRewardsDictionary)
        {
            var fixedDictionary = new Dictionary<string, object>();
            foreach (var keyValue in notFixedRewardsDictionary)
            {
                var description = GetCurrencyDescription(keyValue.Key);
                if (description != null)
                {
                    fixedDictionary.Add(description.Name, keyValue.Value);
                }
            }

            return fixedDictionary;
        }

        /// <summary>
        /// An unknown name logs twice, once inside `GetCurrencyDescription` and once here. Callers
        /// get an empty string rather than null.
        /// </summary>
        public string GetSpriteName(string currencyName)
        {
            var currencyDescription = GetCurrencyDescription(currencyName);
            if (currencyDescription != null)
            {
                return currencyDescription.SpriteName;
            }
            
            Debug.LogError($"GetSpriteName is not found for currencyName = {currencyName}");
            return string.Empty;
        }
    }
}
