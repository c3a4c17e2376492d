/*
 * A ScriptableObject asset, set up in the Unity inspector, that maps currency types to an
 * interactive object name, a player inventory item and an item type entry. Each lookup scans its
 * list for the first entry with the matching currency. When none exists, the two enum lookups
 * return Undefined, and the item type lookup logs an error and returns null.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using Match3;
using System.Linq;

namespace Match3Museum
{
    public class RewardSettingsConfig :
        ScriptableObject,
        IRewardSettingsConfig
    {
        /// <summary>
        /// When two entries share a currency, the earlier one wins because the lookups use First.
        /// </summary>
        [SerializeField]
        private List<CurrencyToInteractiveObject> _currencyToInteractiveObjectsList;

        [SerializeField]
        private List<CurrencyToPlayerInventoryItem> _currencyToPlayerInventoryItemList;

        [SerializeField]
        private List<CurrencyToItemType> _currencyToItemTypeList;
        
        public InteractiveObjectsNames GetInteractiveObjectName(CurrencyItemType currency)
        {
            // An empty list or an unmatched currency returns Undefined instead of throwing.
            if(_currencyToInteractiveObjectsList.Any(t => t.Currency == currency))
            {
                return _currencyToInteractiveObjectsList
                    .First(t => t.Currency == currency)
                    .InteractiveObjectName;
            }
            return InteractiveObjectsNames.Undefined;
        }

        public PlayerInventoryItem GetPlayerInventoryItem(CurrencyItemType currency)
        {
            if(_currencyToPlayerInventoryItemList.Any(t => t.Currency == currency))
            {
                return _currencyToPlayerInventoryItemList
                    .First(t => t.Currency == currency)
                    .InventoryItem;
            }
            return PlayerInventoryItem.Undefined;
        }

        /// <summary>
        /// Callers can check HasItemTypeList first to avoid the null result and the error log.
        /// </summary>
        public CurrencyToItemType GetItemTypeList(CurrencyItemType currency)
        {
            if(_currencyToItemTypeList.Any(t => t.Currency == currency))
            {
                return _currencyToItemTypeList.First(t => t.Currency == currency);
            }
            Debug.LogError("CurrencyToItemType is not found for currency = " + (string)currency);
            return null;
        }

        public bool HasItemTypeList(CurrencyItemType currency)
        {
            if(_currencyToItemTypeList.Any(t => t.Currency == currency))
            {
                return true;
            }
            return false;
        }
    }


    /// <summary>
    /// Serializable so that Unity stores these pairs inside the asset's lists, and the read-only
    /// properties expose the private serialized fields.
    /// </summary>
    [Serializable]
    public class CurrencyToInteractiveObject
    {
        [SerializeField]
        private CurrencyItemType _currency;

        [SerializeField]
        private InteractiveObjectsNames _interactiveObjectName;
        
        public CurrencyItemType Currency => _currency;

        public InteractiveObjectsNames InteractiveObjectName => _interactiveObjectName;
    }
    
    
    /// <summary>
    /// This follows the same pattern for inventory items.
    /// </summary>
    [Serializable]
    public class CurrencyToPlayerInventoryItem
    {
        [SerializeField]
        private CurrencyItemType _currency;

        [SerializeField]
        private PlayerInventoryItem _playerInventoryItem;
        
        public CurrencyItemType Currency => _currency;

        public PlayerInventoryItem InventoryItem => _playerInventoryItem;
    }
}
