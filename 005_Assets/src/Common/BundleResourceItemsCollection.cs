/*
 * Enumerable, array-backed list of bundle resource records. It starts empty, with one item or with
 * a copy of an array. AddToCollection appends, and each enumeration wraps the current array.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Common
{
    public class BundleResourceItemsCollection : IEnumerable<BundleResourceItemInfo> 
    {
        private BundleResourceItemInfo[] _items;

        public BundleResourceItemsCollection()
        {
            _items = new BundleResourceItemInfo[0];
        }

        public BundleResourceItemsCollection(BundleResourceItemInfo item)
        {
            _items = new BundleResourceItemInfo[] {item};
        }

        public BundleResourceItemsCollection(BundleResourceItemInfo[] items)
        {
            // The copy is made element by element, so later changes to the caller's array do not
            // reach the collection.
            _items = new BundleResourceItemInfo[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                _items[i] = items[i];
            }
        }

        public void AddToCollection(BundleResourceItemInfo item)
        {
            Array.Resize(ref _items, _items.Length + 1);
            _items[_items.Length - 1] = item;
        }

        public IEnumerator<BundleResourceItemInfo> GetEnumerator()
        {
            // The enumerator keeps the array it gets; since AddToCollection swaps in a new array,
            // items added during an enumeration are not seen.
            return new BundleResourceItemsEnumerator(_items);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
