/*
 * Declares the board's slot store, filled either from a slot list or from item types keyed by
 * index. It finds slots by index, by grid indices or by a filter, and replaces the item at an
 * index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match3
{
    public interface ISlotsManager
    {
        event EventHandler Initialized;

        event EventHandler SlotsAreHidden;

        /// <summary>
        /// Fades the items out; SlotsAreHidden follows.
        /// </summary>
        void HideSlotsWithFade();

        void Initialize(List<ISlot> slots);

        void Initialize(Dictionary<int, ItemType> items);

        void ReplaceItem(int index, ItemType item);

        ISlot GetSlot(int index);

        ISlot GetSlot(Vector2Int indices);

        List<ISlot> GetAllSlots(Func<ISlot, bool> condition);
    }
}
