/*
 * Forward enumerator over a BundleResourceItemInfo array. The index starts before the first
 * element, MoveNext advances it and reports whether it is still in range, and Current turns an
 * out-of-range read into InvalidOperationException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Common
{
    public class BundleResourceItemsEnumerator : IEnumerator<BundleResourceItemInfo>
    {
        private BundleResourceItemInfo[] _items;
        private int _currentIndex = -1;

        public BundleResourceItemsEnumerator(BundleResourceItemInfo[] items)
        {
            _items = items;
        }

        public bool MoveNext()
        {
            _currentIndex++;
            return _currentIndex < _items.Length;
        }

        public void Reset()
        {
            _currentIndex = -1;
        }

        public void Dispose()
        {
            // With an empty array, MoveNext after Dispose returns false, e.g. the index goes from
            // -1 to 0 and 0 < 0 fails, and Current throws.
            _items = new BundleResourceItemInfo[0];
            _currentIndex = -1;
        }

        BundleResourceItemInfo IEnumerator<BundleResourceItemInfo>.Current => Current;

        object IEnumerator.Current => Current;

        private BundleResourceItemInfo Current
        {
            get
            {
                try
                {
                    // Before the first MoveNext the index is -1, and past the end it is at least
                    // Length; both cases land in the catch.
                    return _items[_currentIndex];
                }
                catch (IndexOutOfRangeException)
                {
                    throw new InvalidOperationException();
                }
            }
        }
    }
}
