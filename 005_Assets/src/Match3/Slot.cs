/*
 * A board cell holding a fixed index, grid coordinates, a world position, its current item, and
 * wall views created on demand per border type. SetDamage applies no damage itself; it only raises
 * DamageTaken with the given values for subscribers to act on.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Match3
{
    public class Slot : ISlot
    {
        /// <summary>
        /// One wall object per border type, created on first use and reused afterwards.
        /// </summary>
        private readonly Dictionary<ItemType, DestroyableItemPrefabController> _walls = new Dictionary<ItemType, DestroyableItemPrefabController>();

        public Slot(int index, Vector2Int slotIndices, Vector3 position)
        {
            Index = index;
            SlotIndices = slotIndices;
            Position = position;
        }

        public event EventHandler<EventArgsGeneric<int, TypeDamage, List<SlotDamageData>>> DamageTaken;

        public int Index { get; private set; }

        public Vector2Int SlotIndices { get; private set; }

        public Vector3 Position { get; private set; }

        /// <summary>
        /// The slot's background; its walls stand on it.
        /// </summary>
        public Transform View { get; set; }

        public IItem Item { get; set; }

        /// <summary>
        /// Undefined stands for an empty cell, so callers can compare types without checking for
        /// null.
        /// </summary>
        public ItemType Layer2Item => Item != null ? Item.Type : ItemType.undefined;

        /// <summary>
        /// Only types from item_01 to item_05 inclusive count as matchable, by their enum order.
        /// </summary>
        public bool IsMatchingItem => Item != null && Item.Type >= ItemType.item_01 && Item.Type <= ItemType.item_05;

        public void SetSpecialLayerHp(int hp, int maxHp, Border border)
        {
            DestroyableItemPrefabController wall;
            // The first call for a border loads and instantiates the Match3/Wall prefab under
            // View, so View must be set before this is called.
            if (!_walls.TryGetValue(border.border, out wall))
            {
                wall = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Match3/Wall"), View).GetComponent<DestroyableItemPrefabController>();
                wall.name = border.border.ToString();
                _walls[border.border] = wall;
            }
            // A wall at 0 hp or less is hidden rather than destroyed, so a later call with
            // positive hp shows it again.
            wall.gameObject.SetActive(hp > 0);
            wall.SetHp(hp, maxHp);
        }

        public void SetDamage(int damage, TypeDamage typeDamage, List<SlotDamageData> damageData)
        {
            DamageTaken?.Invoke(this, new EventArgsGeneric<int, TypeDamage, List<SlotDamageData>>(damage, typeDamage, damageData));
        }
    }
}
