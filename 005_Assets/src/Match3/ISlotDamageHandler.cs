using Match3;
using System.Collections.Generic;
using UnityEngine;

namespace Match3
{
    /// <summary>
    /// responsible for handle damage data
    /// </summary>
    public interface ISlotDamageHandler
    {
        /// <summary> reduce hp. manage current slot and chained</summary>
        void HandleDamage(List<RemovedData> removeData, Dictionary<int, int> handledSlots, ISlot initiator, 
            ISlot current, float damage, TypeDamage typeDamage, List<SlotDamageData> damageData, bool withWorker, 
            ISlot eventInitiator);
    }
}
