/*
 * Places a fade layer-1 item on each Normal slot that borders, in any of eight directions, a live
 * layer-1 locker whose properties name a fade item, and removes fades from all other slots. The
 * whole board is rescanned when the slots manager initializes, before and after it moves, and
 * whenever a tracked locker's visual changes. Each rescan first unsubscribes from previously
 * tracked lockers and then subscribes again. Creation writes a pooled item straight into the slot,
 * while removal damages the item and queues a pooled damage worker. All subscriptions to lockers
 * are dropped before the meta game finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;

namespace Match3
{
    public class HandleFadeRule : IM3Rule
    {
        #region IM3Rule
        #endregion

        private readonly ISlotsManager _slotsManager;
        private readonly IItemsConfig _itemsConfig;
        private readonly IPoolManager _poolManager;
        private readonly IMatch3LevelManager _levelManager;
        private readonly IWorkersManager _workersManager;

        /// <summary>
        /// Lockers this rule is subscribed to; rebuilt on each rescan.
        /// </summary>
        private readonly List<IDestroyableItem> _currentSlots = new List<IDestroyableItem>();
        
        private readonly IItemProperties _fadeItemProperties;
        private readonly ItemType _fadeItemType;

        
        public HandleFadeRule(ISlotsManager slotsManager, 
            IItemsConfig itemsConfig, 
            IPoolManager poolManager, 
            IMatch3LevelManager levelManager, 
            IWorkersManager workersManager)
        {
            _slotsManager = slotsManager;
            _itemsConfig = itemsConfig;
            _poolManager = poolManager;
            _levelManager = levelManager;
            _workersManager = workersManager;

            _slotsManager.Initialized += HandleSlotsInitialized;
            _slotsManager.BeforeMoved += HandleSlotsMoved;
            _slotsManager.Moved += HandleSlotsMoved;
            _levelManager.BeforeMetaGameFinished += HandleMetaGameFinished;

            _fadeItemType = ItemType.m3_lamp_fade;
            // Wraps the configured lamp-fade properties in a new ItemProperties and replaces its
            // type with the FX type, so RemoveFade accepts both the lamp fade type and this FX
            // type as fades.
            _fadeItemProperties = new ItemProperties(_itemsConfig.GetItemProperties(_fadeItemType));
            _fadeItemProperties.ItemType = ItemNamesHelper.GetFxTypeByItemType(_fadeItemProperties.ItemType);
        }

        private void HandleMetaGameFinished(object sender, EventArgsGeneric<GameResultType, bool> e)
        {
            ReleaseSlots();
        }

        private void ReleaseSlots()
        {
            foreach (var item in _currentSlots)
            {
                item.VisualChanged -= Layer1HpChanged;
            }
            _currentSlots.Clear();
        }

        private void HandleSlotsMoved(object sender, EventArgs e)
        {
            ValidateFadeItems();
        }

        private void HandleSlotsInitialized(object sender, EventArgs e)
        {
            ValidateFadeItems();
        }

        private void ValidateFadeItems()
        {
            // Unsubscribing first keeps each locker at a single handler, since the loop below
            // subscribes again.
            ReleaseSlots();
            var offsets = new[]
            {
                Vector2Int.left,
                Vector2Int.right,
                Vector2Int.down,
                Vector2Int.up,
                Vector2Int.left + Vector2Int.down,
                Vector2Int.right + Vector2Int.down,
                Vector2Int.left + Vector2Int.up,
                Vector2Int.right + Vector2Int.up,
            };
            // One flag per slot, addressed by slot.Index here and by GetSlot(i) below, so indices
            // are expected to run from 0 to count-1.
            var fadeSlots = new bool[_slotsManager.GetAllSlots().Count()];
            foreach (var slot in _slotsManager.GetAllSlots())
            {
                // Only lockers configured with a fade item are tracked.
                if (slot.Layer1Locker == null || slot.Layer1Locker.Properties.FadeItem == ItemType.undefined) continue;
                slot.Layer1Locker.VisualChanged += Layer1HpChanged;
                _currentSlots.Add(slot.Layer1Locker);
                // A locker at zero HP casts no fade but stays subscribed, so its later visual
                // changes still trigger a rescan.
                if (slot.Layer1Locker.HP <= 0) continue;
                foreach (var offset in offsets)
                {
                    // Example: a locker at (3,4) marks the eight slots from (2,3) to (4,5) around
                    // it; null results, such as positions with no slot, are skipped.
                    var offsetSlot = _slotsManager.GetSlot(offset + slot.SlotIndices);
                    if (offsetSlot == null) continue;
                    // Both the locker's slot and the neighbour must be in Normal state.
                    if (slot.SlotState != SlotState.Normal || offsetSlot.SlotState != SlotState.Normal) continue;
                    fadeSlots[offsetSlot.Index] = true;
                }
            }

            for (var i = 0; i < fadeSlots.Length; i++)
            {
                var slot = _slotsManager.GetSlot(i);
                // Unmarked slots have any existing fade removed, so fades left by an earlier scan
                // disappear.
                if (fadeSlots[i])
                {
                    CreateFade(slot);
                }
                else
                {
                    RemoveFade(slot);
                }
            }
        }

        /// <summary>
        /// Any visual change of a tracked locker triggers a full rescan.
        /// </summary>
        private void Layer1HpChanged(object sender, EventArgs e)
        {
            ValidateFadeItems();
        }

        private void RemoveFade(ISlot slot)
        {
            // Only live layer-1 items whose type is the lamp fade or its FX type are removed;
            // other lockers are left alone.
            if (slot.Layer1Locker == null || 
                slot.Layer1Locker.HP <= 0 || 
                slot.Layer1Locker.Properties == null || 
                (slot.Layer1Locker.Properties.ItemType != _fadeItemType &&
                 slot.Layer1Locker.Properties.ItemType != _fadeItemProperties.ItemType)) return;
            // Deals damage equal to the current HP, e.g. HP 2 takes 2; the zero-HP check below
            // then decides whether the item goes into the destroy exceptions.
            slot.Layer1Locker.SetDamage(slot.Layer1Locker.HP, true);
            var slotDamageData = new List<SlotDamageData>();
            var destroyException = new List<ItemDescription>();
            if (slot.Layer1Locker.HP <= 0)
            {
                destroyException.Add(new ItemDescription(slot.Layer1Locker.Properties));
            }

            slotDamageData.Add(new SlotDamageData(slot, 
                NullItem.nullItem, 
                0, 
                slot.Layer1Locker.HP, 
                slot.Layer1Locker.Properties.DamageEffect, 
                true,
                destroyException: destroyException.AsReadOnly()));
            // Wraps the single damage entry in a pooled SetDamageItemWorker and queues it with the
            // workers manager.
            _workersManager.AddWorker(_poolManager.Create<SetDamageItemWorker>(slotDamageData));
        }

        private void CreateFade(ISlot slot)
        {
            // An occupied layer 1 is left as is, so a fade neither replaces another locker nor
            // gets duplicated.
            if (slot.Layer1Locker != null) return;
            // Takes a DestroyableItem from the pool for this slot and gives it the fade properties
            // prepared in the constructor.
            var layer1FadeItem = _poolManager.Create<DestroyableItem>(slot.Index, slot);
            layer1FadeItem.SetProperties(_fadeItemProperties);
            layer1FadeItem.IsSpawned = true;
            slot.SetLayer1(layer1FadeItem);
        }
    }
}
