/*
 * Forward enumerator over a string array. The index starts at -1, MoveNext advances it and checks
 * it against the length, and Current throws InvalidOperationException outside that range.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Common
{
    public class StringCollectionEnumerator : IEnumerator<string>
    {
        private string[] _items;
        private int _currentIndex = -1;

        public StringCollectionEnumerator(string[] items)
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
            // After Dispose the array is empty, so MoveNext returns false and Current throws.
            _items = new string[0];
            _currentIndex = -1;
        }

        string IEnumerator<string>.Current => Current;

        object IEnumerator.Current => Current;

        private string Current
        {
            get
            {
                try
                {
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
