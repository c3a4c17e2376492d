/*
 * Explodes a bomb item. The item's pattern is looked up in the boosts config. The bomb's own slot
 * and each on-field cell of the pattern are damaged through one shared set of collections. The
 * hits are then reported to objectives, the effect is played, the gathered items are removed and
 * EndBombExplode is raised. The config is initialized once, in the constructor, so GetData is
 * ready by the first Explode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using UnityEngine;

namespace Match3
{
    /// <summary>
    /// A bomb's slot and the cells of its pattern in BombBoostsConfig take the damage the pattern
    /// gives them: their items are removed and their walls hit. bomb_01 to bomb_04 play SmallBoom,
    /// Boom, BigBoom and BigBadaBoom.
    /// </summary>
    public class BombHandler : IBombHandler
    {
        private readonly IBombBoostsConfig _bombBoostsConfig;
        private readonly ISlotsManager _slotsManager;
        private readonly ISlotDamageHandler _slotDamageHandler;
        private readonly IRemoveItems _removeItems;
        private readonly IEffectsManager _effectsManager;
        private readonly Match3Museum.IObjectivesHandler _objectivesHandler;

        public event EventHandler<EventArgsGeneric<ItemType>> EndBombExplode;

        public BombHandler(IBombBoostsConfig bombBoostsConfig, ISlotsManager slotsManager, ISlotDamageHandler slotDamageHandler, IRemoveItems removeItems, IEffectsManager effectsManager, Match3Museum.IObjectivesHandler objectivesHandler)
        {
            _objectivesHandler = objectivesHandler;
            _bombBoostsConfig = bombBoostsConfig;
            _slotsManager = slotsManager;
            _slotDamageHandler = slotDamageHandler;
            _removeItems = removeItems;
            _effectsManager = effectsManager;
            _bombBoostsConfig.Initialize();
        }

        public bool Explode(ISlot slot)
        {
            var type = slot.Layer2Item;
            var data = _bombBoostsConfig.GetData(type);
            // An item type with no config entry is not treated as a bomb: return false before any
            // damage, effect or event.
            if (data == null)
            {
                return false;
            }
            var removeData = new List<RemovedData>();
            // removeData, handledSlots and damageData are passed to every HandleDamage call below,
            // so what each call adds is seen by the next and the final lists cover the whole
            // blast.
            var handledSlots = new Dictionary<int, int>();
            var damageData = new List<SlotDamageData>();
            // The bomb's own slot is hit first, with damage 1, before any pattern cell.
            _slotDamageHandler.HandleDamage(removeData, handledSlots, slot, slot, 1f, TypeDamage.Bomb | TypeDamage.SpecialDestroyAnimation, damageData, true, slot);
            foreach (var damage in data.damageData)
            {
                // Pattern indices are offsets from the bomb's indices, e.g. a bomb at (3,3) with
                // offset (-1,0) hits (2,3); offsets that land off the field give null from GetSlot
                // and are skipped.
                foreach (var cell in damage.indices.Select(offset => _slotsManager.GetSlot(slot.SlotIndices + offset)).Where(cell => cell != null))
                {
                    _slotDamageHandler.HandleDamage(removeData, handledSlots, slot, cell, damage.damage, TypeDamage.Bomb | TypeDamage.SpecialDestroyAnimation, damageData, true, slot);
                }
            }
            _objectivesHandler.ProcessDestroyedItems(damageData, TypeDamage.Bomb | TypeDamage.SpecialDestroyAnimation);
            // The effect is chosen as SmallBoom plus the bomb's distance from bomb_01: bomb_03
            // gives 2, two members past SmallBoom. This relies on both enums keeping these members
            // consecutive and in the same order.
            _effectsManager.PlayEffect(slot, TypeOfEffect.SmallBoom + (type - ItemType.bomb_01), Vector3.zero, M3Utils.NullObject);
            // Every slot in every removal record is flattened into one list and removed in a
            // single call.
            _removeItems.Remove(type, removeData.SelectMany(r => r.array).Select(r => r.slot).ToList(), true);
            // Raised last, with the bomb's item type, once damage, objectives, effect and removal
            // are done.
            EndBombExplode?.Invoke(this, new EventArgsGeneric<ItemType>(type));
            return true;
        }
    }
}
