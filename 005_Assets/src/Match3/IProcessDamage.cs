/*
 * Handles damage of a given TypeDamage on slots, with a per-slot dictionary, damage data, a
 * diagonal flag and an initiator.
 */
using System.Collections.Generic;

namespace Match3
{
    public interface IProcessDamage
    {
        void HandleDamage(List<ISlot> arrSlots, Dictionary<int, int> slotsTakedDamage, TypeDamage typeDamage, List<SlotDamageData> damageData, bool ignoreDiagonal, ISlot eventInitiator);
    }
}
