/*
 * Keeps a FIFO queue of returned items and hands them back out before creating new ones from a
 * factory that always receives the same stored atom value. Free passes only the queued items, not
 * ones still checked out, to a release callback and then empties the queue.
 */
namespace Common
{
    using System;
    using System.Collections.Generic;

    public class PoolItems<T, LogicAtom> : IPoolItems<T> where LogicAtom : struct
    {
        private readonly Func<LogicAtom, T> _itemSource;
        private readonly Action<T[]> _itemFree;
        private readonly LogicAtom _atom;
        private readonly Queue<T> _buffer = new Queue<T>();

        public PoolItems(LogicAtom atom, Func<LogicAtom, T> source, Action<T[]> free)
        {
            _atom = atom;
            _itemSource = source;
            _itemFree = free;
        }

        public T GetItem()
        {
            if (_buffer.Count > 0)
            {
                return _buffer.Dequeue();
            }
            return _itemSource(_atom);
        }

        public void ReturnItem(T item)
        {
            _buffer.Enqueue(item);
        }

        public void Free()
        {
            _itemFree(_buffer.ToArray());
            _buffer.Clear();
        }

        public bool HasItems()
        {
            return _buffer.Count > 0;
        }
    }
}
