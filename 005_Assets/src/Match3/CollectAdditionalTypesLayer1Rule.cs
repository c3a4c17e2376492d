/*
 * Runs while the objectives handler processes destroyed items: each destroyed item can hit one
 * Layer1 locker and send a collection worker toward it. A slot qualifies when its locker collects
 * additional layer-1 items of the destroyed item's main type and still has hp above zero, and the
 * qualifying slot with the highest Priority is chosen.
 */
using Common;
using Match3Museum;
using System.Linq;

namespace Match3
{
    public class CollectAdditionalTypesLayer1Rule : IM3Rule
    {
        private readonly ISlotsManager _slotsManager;
        private readonly IObjectivesHandler _objectivesHandler;
        private readonly IWorkersManager _workersManager;
        private readonly IPoolManager _poolManager;

        public CollectAdditionalTypesLayer1Rule(ISlotsManager slotsManager, IObjectivesHandler objectivesHandler, IWorkersManager workersManager, IPoolManager poolManager)
        {
            _slotsManager = slotsManager;
            _objectivesHandler = objectivesHandler;
            _workersManager = workersManager;
            _poolManager = poolManager;
            _objectivesHandler.DestroyedItemProcessing += HandleDestroyedItemsProcessing;
        }

        private void HandleDestroyedItemsProcessing(object sender, EventArgsGeneric<SlotDamageData, ISlot, System.Collections.Generic.Dictionary<ItemDescription, int>, System.Collections.Generic.Dictionary<ItemDescription, System.Collections.Generic.List<MovedToHudData>>> e)
        {
            foreach (var item in e.Object1.DestroyedItems)
            {
                var sourceItem = item.MainItemType;
                // Pairs the collectible types of the main and additional item types; the worker
                // uses this description to pick the flying effect.
                ItemDescription itemDescription = new ItemDescription(ItemNamesHelper.GetCollectibleTypeByItemType(item.MainItemType), ItemNamesHelper.GetCollectibleTypeByItemType(item.AdditionalItemType));
                bool Filter(ISlot s) => s.Layer1Locker != null && s.Layer1Locker.Properties.CollectAdditionalItemsLayer1 && s.Layer1Locker.Properties.AdditionalItemType == sourceItem && s.Layer1Locker.HP > 0;

                foreach (var slot in _slotsManager.GetAllSlots(Filter).OrderByDescending(s => s.Priority))
                {
                    // Only the first slot of the ordered sequence is used, so each destroyed item
                    // damages at most one locker, by 1.
                    slot.Layer1Locker.SetDamage(1f, true);
                    _workersManager.AddWorker(_poolManager.Create<CollectAdditionalTypesWorker>(e.Object2, itemDescription, slot));

                    break;
                }
            }
        }
    }
}
