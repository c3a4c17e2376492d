/*
 * Stores soft item entries as a ScriptableObject asset and answers lookups by sku or by a currency
 * type found in an entry's rewards. Both lookups scan the list in order and return the first
 * match, or null when nothing matches. SoftItemInfo exposes its serialized fields read-only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Match3Museum
{
    public class SoftItemsConfig : ScriptableObject, ISoftItemsConfig
    {
        [SerializeField]
        private List<SoftItemInfo> _softItemsDataList = new List<SoftItemInfo>();

        public ISoftItem GetSoftItemBySku(SoftItemSku sku)
        {
            return _softItemsDataList.FirstOrDefault(t => t.Sku == sku);
        }

        public ISoftItem GetSoftItemByReward(Common.CurrencyItemType itemType)
        {
            // Entries are checked in list order, so if two entries both reward the same currency
            // type, the earlier one is returned. Reading t.Rewards builds a new pack for each
            // entry scanned.
            return _softItemsDataList.FirstOrDefault(t => t.Rewards.Any(c => c.CurrencyType == itemType));
        }
    }

    [Serializable]
    public class SoftItemInfo : ISoftItem
    {
        [SerializeField]
        private SoftItemSku _sku;
        [SerializeField]
        private Common.CurrencyItem _price;
        [SerializeField]
        private Common.CurrencyPack _reward;
        [SerializeField]
        private string _itemName;
        [SerializeField]
        private string _itemType;

        public SoftItemSku Sku { get { return _sku; } }

        public Common.CurrencyItem Price { get { return _price; } }

        /// <summary>
        /// Each read returns a pack built by FromAnotherPack from the serialized one, not the field
        /// itself.
        /// </summary>
        public Common.CurrencyPack Rewards { get { return Common.CurrencyPack.FromAnotherPack(_reward); } }

        public string ItemName { get { return _itemName; } }
        public string ItemType { get { return _itemType; } }
    }
}
