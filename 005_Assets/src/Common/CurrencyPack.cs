/*
 * Holds a list of currency amounts and offers arithmetic over it. Adding merges into an existing
 * entry of the same type, subtracting adds negated amounts, and counts sum every entry of a type.
 * Unity serializes the list field directly, while the repository path writes it under "items" and,
 * on load, runs OnDeserialization to merge entries that share a type. The static factories build
 * packs from rebuilt item lists; the constructors store the passed list or item as given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common;
using Match3Museum;
using UnityEngine;

namespace Common
{
    [Serializable]
    public class CurrencyPack : EventArgs, ISerializableToRepository, IEnumerable<CurrencyItem>, ISerializationCallbackReceiver
    {
        [SerializeField] protected List<CurrencyItem> _items;

        /// <summary>
        /// A passed list is kept by reference, so the caller and the pack see each other's changes.
        /// </summary>
        public CurrencyPack(List<CurrencyItem> items = null)
        {
            _items = items ?? new List<CurrencyItem>();
        }

        public CurrencyPack(CurrencyItem item)
        {
            _items = new List<CurrencyItem> { item };
        }


        protected bool Equals(CurrencyPack other)
        {
            return Equals(_items, other._items);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((CurrencyPack) obj);
        }

        public override int GetHashCode()
        {
            return _items != null ? _items.GetHashCode() : 0;
        }

        public List<CurrencyItem> Items
        {
            get { return _items; }
        }

        /// <summary>
        /// Returns the first entry with a positive amount in list order; if there is none, it
        /// returns a fresh Unknown item with amount 0.
        /// </summary>
        public CurrencyItem FirstNonEmpty
        {
            get
            {
                if (_items.Any(i => i.Amount > 0))
                {
                    return _items.FirstOrDefault(i => i.Amount > 0);
                }

                return new CurrencyItem(CurrencyItemType.Unknown, 0);
            }
        }

        /// <summary>
        /// Sums over every matching entry, so a list that still holds duplicates, such as Gold 5
        /// and Gold 3, reports 8.
        /// </summary>
        public int GetCount(CurrencyItemType item)
        {
            return _items.Sum(i => (i.CurrencyType == item ? i.Amount : 0));
        }

        /// <summary>
        /// Also true for an empty list, and for a list whose entries are all zero or negative.
        /// </summary>
        public bool IsEmpty
        {
            get { return _items.All(i => i.Amount <= 0); }
        }

        /// <summary>
        /// The replacement is appended, so its type moves to the end of the list.
        /// </summary>
        public void ResetItem(CurrencyItem item)
        {
            _items.RemoveAll(i => i.CurrencyType == item.CurrencyType);
            _items.Add(item);
        }

        /// <summary>
        /// A missing type yields a default CurrencyItem that is not added to the pack.
        /// </summary>
        public CurrencyItem GetItem(CurrencyItemType type)
        {
            var res = _items.FirstOrDefault(i => i.CurrencyType == type);
            if (res == null)
            {
                res = new CurrencyItem();
            }

            return res;
        }

        /// <summary>
        /// Removes only the first entry of that type.
        /// </summary>
        public void RemoveItem(CurrencyItemType type)
        {
            var res = _items.FirstOrDefault(i => i.CurrencyType == type);
            if (res != null)
            {
                _items.Remove(res);
            }
        }

        /// <summary>
        /// The matching slot is replaced by a new item holding the sum, so Gold 5 plus Gold 3
        /// becomes Gold 8. An unknown type is appended as a new CurrencyItem built from newItem
        /// rather than as the caller's instance.
        /// </summary>
        public void AddItem(CurrencyItem newItem)
        {
            for (int index = 0; index < _items.Count; index++)
            {
                if (_items[index].CurrencyType == newItem.CurrencyType)
                {
                    _items[index] = new CurrencyItem(_items[index].CurrencyType,
                        _items[index].Amount + newItem.Amount);
                    return;
                }
            }

            _items.Add(new CurrencyItem(newItem));
        }

        public void AppendPack(CurrencyPack anotherPack)
        {
            foreach (var item in anotherPack)
            {
                AddItem(item);
            }
        }

        /// <summary>
        /// No floor is applied, so Gold 5 minus Gold 8 leaves Gold -3.
        /// </summary>
        public void SubstrackPack(CurrencyPack anotherPack)
        {
            foreach (var item in anotherPack)
            {
                AddItem(new CurrencyItem(item.CurrencyType, -item.Amount));
            }
        }

        /// <summary>
        /// Compares per-type totals on both sides. An empty anotherPack gives true, because All
        /// over no items is true.
        /// </summary>
        public bool IsEnoughFor(CurrencyPack anotherPack)
        {
            return anotherPack.All(i => GetCount(i.CurrencyType) >= anotherPack.GetCount(i.CurrencyType));
        }

        /// <summary>
        /// Only exact zeros are removed; negative amounts stay. The matches are copied to a list
        /// first because removing items while enumerating the Where query would throw.
        /// </summary>
        public void ClearEmptyCurrencies()
        {
            if (_items != null)
            {
                var toRemove = _items.Where(t => t.Amount == 0).ToList();
                foreach (var currencyItem in toRemove)
                {
                    _items.Remove(currencyItem);
                }
            }
        }

        #region Serializable

        public void Serialize(IDataRepository rep)
        {
            rep.Put("items", _items);
        }

        public bool DeSerialize(IDataRepository rep)
        {
            // The loaded list replaces the current one before entries with duplicate types are
            // merged.
            _items = rep.GetArray<CurrencyItem>("items");
            OnDeserialization();
            return true;
        }

        #endregion

        #region ISerializationCallbackReceiver

        public void OnBeforeSerialize()
        {
        }

        public void OnAfterDeserialize()
        {
        }

        /// <summary>
        /// Example: [Gold 5, Gem 2, Gold 3] is rebuilt as [Gold 8, Gem 2]. When the second Gold is
        /// reached, its type has already been removed from tempOriginItems, so sameItems is empty
        /// and it is skipped. The order of first occurrences is kept, and a list with no repeated
        /// type is left untouched.
        /// </summary>
        public void OnDeserialization()
        {
            bool needFix = false;
            foreach (var currencyItem in Items)
            {
                if (Items.Count(t => t.CurrencyType == currencyItem.CurrencyType) > 1)
                {
                    needFix = true;
                    break;
                }
            }

            if (needFix)
            {
                Debug.LogError("OnDeserialization in currencyPack found some problems!");
                List<CurrencyItem> tempOriginItems = Items.ToList();
                List<CurrencyItem> newItems = new List<CurrencyItem>();
                foreach (var item in Items)
                {
                    CurrencyItem newCurrency = new CurrencyItem(item.CurrencyType, 0);
                    // Where is lazy, so it reads tempOriginItems as it stands after earlier
                    // RemoveAll calls, which is what lets repeated types be skipped.
                    var sameItems = tempOriginItems.Where(t => t.CurrencyType == item.CurrencyType);
                    if (!sameItems.Any())
                    {
                        continue;
                    }

                    foreach (var sameItem in sameItems)
                    {
                        newCurrency.Amount += sameItem.Amount;
                    }

                    tempOriginItems.RemoveAll(t => t.CurrencyType == item.CurrencyType);
                    newItems.Add(newCurrency);
                }

                _items = newItems;
            }
        }

        #endregion

        /// <summary>
        /// Enumerates the live list, so changing the pack inside a foreach over it throws.
        /// </summary>
        public IEnumerator<CurrencyItem> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        public static CurrencyPack FromItem(CurrencyItem currencyItem)
        {
            return new CurrencyPack(currencyItem);
        }

        public static CurrencyPack FromItem(CurrencyItemType currencyItemType, int count)
        {
            return FromItem(new CurrencyItem(currencyItemType, count));
        }

        /// <summary>
        /// Each item is rebuilt through FromAnotherItem into a new list, so the new pack does not
        /// share a list with its source.
        /// </summary>
        public static CurrencyPack FromItems(IEnumerable<CurrencyItem> currencyItemList)
        {
            List<CurrencyItem> temp = new List<CurrencyItem>();
            foreach (var item in currencyItemList)
            {
                temp.Add(CurrencyItem.FromAnotherItem(item));
            }

            return new CurrencyPack(temp);
        }
        
        public static CurrencyPack FromAnotherPack(CurrencyPack currencyPack)
        {
            var currencyList = currencyPack.Items;
            List<CurrencyItem> temp = new List<CurrencyItem>();
            foreach (var item in currencyList)
            {
                temp.Add(CurrencyItem.FromAnotherItem(item));
            }

            return new CurrencyPack(temp);
        }
    }
}
