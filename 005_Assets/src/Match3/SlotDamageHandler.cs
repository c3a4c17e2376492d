/*
 * Passes one damage event through an ordered chain of processors, and only the first one that
 * accepts it handles the event. The chain is built once from the pool manager in the constructor
 * and reused by every later HandleDamage call.
 */
using System.Collections.Generic;
using Common;

namespace Match3 {
    public class SlotDamageHandler : ISlotDamageHandler {
        private List<ISlotDamageProcessor> _slotDamageProcessors;
        private readonly IPoolManager _poolManager;

        public SlotDamageHandler(IPoolManager poolManager) {
            _poolManager = poolManager;
            _slotDamageProcessors = new List<ISlotDamageProcessor>();
            
            // The order of these adds is the try order in HandleDamage, so MainSlotInitiatorDamage
            // is offered each event before SlotTakeDamageFromAnother.
            _slotDamageProcessors.Add(_poolManager.Create<MainSlotInitiatorDamage>());
            _slotDamageProcessors.Add(_poolManager.Create<SlotTakeDamageFromAnother>());
        }
        
        public void HandleDamage(List<RemovedData> removeData, Dictionary<int, int> handledSlots, ISlot initiator, 
            ISlot current, float damage, TypeDamage typeDamage, List<SlotDamageData> damageData, 
            bool withWorker, ISlot eventInitiator) {
            // Stops at the first processor returning true; if all return false, the loop simply
            // ends with no fallback.
            for (int i = 0; i < _slotDamageProcessors.Count; i++) {
                if (_slotDamageProcessors[i].TryProcessDamage(removeData, handledSlots, 
                        initiator, current, damage, typeDamage, damageData, withWorker, 
                        eventInitiator)) {
                    break;
                }
            }
        }
    }
}
