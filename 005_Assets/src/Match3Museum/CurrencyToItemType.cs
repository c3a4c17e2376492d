/*
 * Serializable mapping from a currency to the item types it stands for, with a special-reward flag
 * and a multiplier, all read through read-only properties.
 */
using Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using Match3;

namespace Match3Museum
{
    [Serializable]
    public class CurrencyToItemType
    {
        [SerializeField]
        private CurrencyItemType _currency;
        [SerializeField]
        private List<ItemType> _itemTypeList;
        [SerializeField]
        private bool _isSpecialReward;
        [SerializeField]
        private int _multiplier = 1;

        public CurrencyItemType Currency =>_currency;

        public List<ItemType> ItemTypeList => _itemTypeList;

        public bool IsSpecialReward => _isSpecialReward;

        /// <summary>
        /// A stored 0 reads as 1, so an asset saved with 0 still yields a multiplier of 1; negative
        /// values are returned unchanged.
        /// </summary>
        public int Multiplier => _multiplier == 0 ? 1 : _multiplier;
    }
}
