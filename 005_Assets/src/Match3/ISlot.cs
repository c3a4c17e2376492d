using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Match3
{
    public interface ISlot
    {
        event EventHandler<EventArgsGeneric<int, TypeDamage, List<SlotDamageData>>> DamageTaken;

        int Index { get; }

        Vector2Int SlotIndices { get; }

        Vector3 Position { get; }

        IItem Item { get; set; }

        ItemType Layer2Item { get; }

        bool IsMatchingItem { get; }

        void SetSpecialLayerHp(int hp, int maxHp, Border border);

        /// <summary>
        /// Tells the slot's listeners (its walls and the walls facing it) of a hit.
        /// </summary>
        void SetDamage(int damage, TypeDamage typeDamage, List<SlotDamageData> damageData);
    }
}
