/*
 * Holds the board's slot list and answers lookups by flat index, by grid coordinates or by
 * predicate, returning null or a new list rather than throwing. It also rebuilds items from a
 * saved index-to-type map. HideSlotsWithFade shrinks every live item object to zero scale and
 * raises SlotsAreHidden once all the tweens have finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

namespace Match3
{
    public class SlotsManager : ISlotsManager
    {
        private readonly IIndicesHelper _indicesHelper;
        private List<ISlot> _slots = new List<ISlot>();

        private const float FadeTime = 0.3f;

        public event EventHandler Initialized;
        public event EventHandler SlotsAreHidden;

        public SlotsManager(IIndicesHelper indicesHelper)
        {
            _indicesHelper = indicesHelper;
        }

        public void Initialize(List<ISlot> slots)
        {
            _slots = slots;
            // Raised after the list is replaced, so listeners see the new slots.
            Initialized?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Puts the recorded item types back on the board's slots.
        /// </summary>
        public void Initialize(Dictionary<int, ItemType> items)
        {
            foreach (var item in items)
            {
                ReplaceItem(item.Key, item.Value);
            }
        }

        /// <summary>
        /// The slot's item becomes one of the given type, in the same place on the field.
        /// </summary>
        public void ReplaceItem(int index, ItemType item)
        {
            var slot = GetSlot(index);
            // Reuses the old item's GameObject, so the slot must already hold an item; the new
            // Item only changes the type, and UpdateVisual redraws it.
            slot.Item = new Item(item, slot.Item.GameObject);
            slot.Item.UpdateVisual();
        }

        public ISlot GetSlot(int index)
        {
            // An out-of-range index gives null instead of an exception, and line walks use that
            // null as their stop.
            return index >= 0 && index < _slots.Count ? _slots[index] : null;
        }

        public ISlot GetSlot(Vector2Int indices)
        {
            // Invalid coordinates also give null; valid ones are mapped to the flat index by the
            // helper.
            return _indicesHelper.IsValidIndices(indices) ? GetSlot(_indicesHelper.GetIndex(indices.x, indices.y)) : null;
        }

        public List<ISlot> GetAllSlots(Func<ISlot, bool> condition)
        {
            // Both branches return a new list, so callers may modify it without touching the
            // board.
            return condition == null ? _slots.ToList() : _slots.Where(condition).ToList();
        }
    
        public void HideSlotsWithFade()
        {
            // Unity's bool conversion on GameObject skips destroyed objects as well as null ones.
            var items = _slots.Where(s => s.Item != null && s.Item.GameObject).Select(s => s.Item.GameObject.transform).ToList();
            // A counter shared by the completion callbacks, so the last tween to finish raises the
            // event. With no items the event is raised at once, so waiters are not left hanging.
            var left = items.Count;
            if (left == 0)
            {
                SlotsAreHidden?.Invoke(this, EventArgs.Empty);
                return;
            }
            foreach (var item in items)
            {
                DOTween.To(() => item.localScale, v => item.localScale = v, Vector3.zero, FadeTime).OnComplete(() =>
                {
                    if (--left == 0)
                    {
                        SlotsAreHidden?.Invoke(this, EventArgs.Empty);
                    }
                });
            }
        }
    }
}
