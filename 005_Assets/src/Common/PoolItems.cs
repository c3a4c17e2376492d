/*
 * Keeps a first-in, first-out queue of reusable items. The source function is called with the
 * stored string only when the queue is empty. Returned items go back in the queue, and Free passes
 * every queued item to the release callback before emptying the queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common
{
    public class PoolItems<T> : IPoolItems<T>
    {
        private readonly Queue<T> _buffer = new Queue<T>();
        private readonly Func<string, T> _itemSource;
        private readonly Action<T[]> _itemFree;
        private readonly string _atom;

        public PoolItems(string atom, Func<string, T> source, Action<T[]> free)
        {
            _atom = atom;
            _itemSource = source;
            _itemFree = free;
        }

        public T GetItem()
        {
            return _buffer.Count > 0 ? _buffer.Dequeue() : _itemSource(_atom);
        }

        public void ReturnItem(T item)
        {
            _buffer.Enqueue(item);
        }

        public void Free()
        {
            // Items handed out and not yet returned are not in the queue, so Free does not pass
            // them to the callback.
            _itemFree(_buffer.ToArray());
            _buffer.Clear();
        }

        public bool HasItems()
        {
            return _buffer.Any();
        }
    }
}
