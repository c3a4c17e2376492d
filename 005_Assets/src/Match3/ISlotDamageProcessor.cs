/*
 * Declares a damage step that takes the same inputs as the slot damage handler but returns a bool,
 * since not every slot can be damaged.
 */
using Match3;
using System.Collections.Generic;
using UnityEngine;

namespace Match3
{
    public interface ISlotDamageProcessor
    {
        /// <summary>
        /// not all slots can be damaged
        /// </summary>
        bool TryProcessDamage(List<RemovedData> removeData, Dictionary<int, int> handledSlots, ISlot initiator, ISlot current, float damage, 
            TypeDamage typeDamage, List<SlotDamageData> damageData, bool withWorker, ISlot eventInitiator);
    }
}
