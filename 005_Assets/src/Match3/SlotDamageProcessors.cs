using System.Collections.Generic;

namespace Match3
{
    /// <summary>
    /// The slot that starts the damage (a matched slot, a bomb's or a shovel's): its item is removed
    /// and its walls and the walls facing it are hit.
    /// </summary>
    public class MainSlotInitiatorDamage : ISlotDamageProcessor
    {
        public bool TryProcessDamage(List<RemovedData> removeData, Dictionary<int, int> handledSlots, ISlot initiator, ISlot current, float damage,
            TypeDamage typeDamage, List<SlotDamageData> damageData, bool withWorker, ISlot eventInitiator)
        {
            if (current != initiator)
            {
                return false;
            }
            Damage(removeData, handledSlots, current, damage, typeDamage, damageData);
            return true;
        }

        public static void Damage(List<RemovedData> removeData, Dictionary<int, int> handledSlots, ISlot current, float damage, TypeDamage typeDamage, List<SlotDamageData> damageData)
        {
            handledSlots[current.Index] = handledSlots.TryGetValue(current.Index, out var hits) ? hits + 1 : 1;
            current.SetDamage((int)damage, typeDamage, damageData);
            if (current.Item != null)
            {
                current.Item.MarkAsDeleted();
                damageData.Add(new SlotDamageData(current, current.Item));
                var removed = new RemovedData();
                removed.array.Add(new RemovedItemData { itemType = current.Layer2Item, slot = current, item = current.Item });
                removeData.Add(removed);
            }
        }
    }

    /// <summary>
    /// A slot hit by another's damage (a cell of a bomb's pattern) takes it once per blast.
    /// </summary>
    public class SlotTakeDamageFromAnother : ISlotDamageProcessor
    {
        public bool TryProcessDamage(List<RemovedData> removeData, Dictionary<int, int> handledSlots, ISlot initiator, ISlot current, float damage,
            TypeDamage typeDamage, List<SlotDamageData> damageData, bool withWorker, ISlot eventInitiator)
        {
            if (!handledSlots.ContainsKey(current.Index))
            {
                MainSlotInitiatorDamage.Damage(removeData, handledSlots, current, damage, typeDamage, damageData);
            }
            return true;
        }
    }
}
