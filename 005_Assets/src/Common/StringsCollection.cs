/*
 * Array-backed enumerable string list. It starts empty, with one string or with a copy of an
 * array, grows by one on each AddToCollection, and enumerates through a StringCollectionEnumerator
 * over its current array.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Common
{
    public class StringsCollection : IEnumerable<string>
    {
        private string[] _items;

        public StringsCollection()
        {
            _items = new string[0];
        }

        public StringsCollection(string item)
        {
            _items = new string[] {item};
        }

        public StringsCollection(string[] items)
        {
            _items = new string[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                _items[i] = items[i];
            }
        }

        public void AddToCollection(string item)
        {
            // Array.Resize allocates a new array, so an enumerator created earlier keeps the old
            // one and misses this item.
            Array.Resize(ref _items, _items.Length + 1);
            _items[_items.Length - 1] = item;
        }

        public IEnumerator<string> GetEnumerator()
        {
            return new StringCollectionEnumerator(_items);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
