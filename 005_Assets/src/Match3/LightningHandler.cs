/*
 * HandleLightning returns false unless one of the two swapped types is a lightning. Otherwise it
 * damages the lightning slot and every other slot whose Layer2Item is the target type, gathering
 * the removals. It then reports destroyed items to the objectives handler, raises UseBooster and
 * plays the lightning effect. Visuals are queued as workers, the bolts first and then the removal,
 * and the removed slots go to the remove-items step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using UnityEngine;

namespace Match3
{
    /// <summary>
    /// A lightning swapped with an item strikes every item of that item's type: a bolt flies to
    /// each, then they and the lightning are removed.
    /// </summary>
    public class LightningHandler : ILightningHandler
    {
        private readonly ISlotsManager _slotsManager;
        private readonly ISlotDamageHandler _slotDamageHandler;
        private readonly IRemoveItems _removeItems;
        private readonly IEffectsManager _effectsManager;
        private readonly IWorkersManager _workersManager;
        private readonly IItemsManager _itemsManager;
        private readonly ICoroutine _coroutine;
        private readonly INotificationsManager<M3GameNotifications> _notificationsManager;
        private readonly Match3Museum.IObjectivesHandler _objectivesHandler;

        public event EventHandler<EventArgsGeneric<List<IItem>>> UseBooster;

        public LightningHandler(ISlotsManager slotsManager, ISlotDamageHandler slotDamageHandler, IRemoveItems removeItems, IEffectsManager effectsManager,
            IWorkersManager workersManager, IItemsManager itemsManager, ICoroutine coroutine, INotificationsManager<M3GameNotifications> notificationsManager,
            Match3Museum.IObjectivesHandler objectivesHandler)
        {
            _objectivesHandler = objectivesHandler;
            _slotsManager = slotsManager;
            _slotDamageHandler = slotDamageHandler;
            _removeItems = removeItems;
            _effectsManager = effectsManager;
            _workersManager = workersManager;
            _itemsManager = itemsManager;
            _coroutine = coroutine;
            _notificationsManager = notificationsManager;
        }

        public bool HandleLightning(int indexFrom, int indexTo, ItemType itemFrom, ItemType itemTo, List<SlotDamageData> damageData)
        {
            // A swap with no lightning is left to other code and the board is untouched here.
            if (itemFrom != ItemType.lightning && itemTo != ItemType.lightning)
            {
                return false;
            }
            var lightningSlot = _slotsManager.GetSlot(itemFrom == ItemType.lightning ? indexFrom : indexTo);
            // The other item's type is the target, so lightning swapped with item_03 strikes every
            // item_03; if both are lightning, every other lightning is struck.
            var target = itemFrom == ItemType.lightning ? itemTo : itemFrom;
            // Excluding the lightning slot keeps it out of the bolt targets; it is damaged
            // separately below.
            var targets = _slotsManager.GetAllSlots(s => s.Layer2Item == target && s != lightningSlot);
            var removeData = new List<RemovedData>();
            // Both collections are shared across every HandleDamage call, so they accumulate the
            // whole strike.
            var handledSlots = new Dictionary<int, int>();
            // The lightning slot is damaged first, with itself as both source and target.
            _slotDamageHandler.HandleDamage(removeData, handledSlots, lightningSlot, lightningSlot, 1f, TypeDamage.Lightning | TypeDamage.SpecialDestroyAnimation, damageData, true, lightningSlot);
            foreach (var slot in targets)
            {
                _slotDamageHandler.HandleDamage(removeData, handledSlots, lightningSlot, slot, 1f, TypeDamage.Lightning | TypeDamage.SpecialDestroyAnimation, damageData, true, lightningSlot);
            }
            _objectivesHandler.ProcessDestroyedItems(damageData, TypeDamage.Lightning | TypeDamage.SpecialDestroyAnimation);
            // UseBooster carries a one-item list holding the lightning slot's current item.
            UseBooster?.Invoke(this, new EventArgsGeneric<List<IItem>>(new List<IItem> { lightningSlot.Item }));
            _effectsManager.PlayEffect(lightningSlot, TypeOfEffect.Lightning_effect, Vector3.zero, M3Utils.NullObject);
            // Each bolt target records the slot's Layer2Item as read now, after the damage calls
            // above.
            _workersManager.AddWorker(new BoostLightningWorker(lightningSlot, targets.Select(s => new TakeDamageItem { type = s.Layer2Item, slot = s }).ToList(),
                _effectsManager.PoolEffects, _effectsManager, _coroutine, _notificationsManager));
            // The entries of every RemovedData are flattened into one list, which both the removal
            // worker and Remove use.
            var removed = removeData.SelectMany(r => r.array).ToList();
            _workersManager.AddWorker(new RemoveItemByLightningWorker(removed, _effectsManager, _itemsManager));
            // These removals are attributed to ItemType.lightning.
            _removeItems.Remove(ItemType.lightning, removed.Select(r => r.slot).ToList(), false);
            return true;
        }
    }
}
