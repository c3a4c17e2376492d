/*
 * Stores per-slot spawn priorities keyed by item type, where a type that was never set reads as
 * zero.
 */
using System.Collections.Generic;
using Zenject;

namespace Match3
{
    public class SpawnPrioritySlotData
    {
        private Dictionary<ItemType, int> _priorities = new Dictionary<ItemType, int>();

        public void SetPriority(ItemType t, int p)
        {
            _priorities[t] = p;
        }

        public int GetPriority(ItemType t)
        {
            if (_priorities.ContainsKey(t))
                return _priorities[t];
            return 0;
        }

        public void Consume(ItemType t)
        {
            // Consuming lowers a positive priority by one, so 2 becomes 1 and then 0, and it never
            // drops below zero.
            if (_priorities.ContainsKey(t) && _priorities[t] > 0)
                _priorities[t]--;
        }
    }
}
