/*
 * Turns the removal of items that carry a SendSpark destroy behaviour into sparks that fly to a
 * chosen slot and damage it. Once the slots are initialized, each slot's ItemRemoved is watched,
 * and a removal queues as many sparks as the behaviour's CustomParam. When the field ends an
 * item-remove phase, each queued spark picks a target through an ordered list of slot filters,
 * launches a MoveItemWorker, and applies shovel damage when the worker's movement ends.
 * _destroyedItems and _waitSpawnSpark are shared across these steps and are cleared when the level
 * reports the game finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using UnityEngine;

namespace Match3
{
    public class SpawnSparksRule : IM3Rule
    {
        private readonly ISlotsManager _slotsManager;
        private readonly IMatch3ObjectivesManager _m3ObjectivesManager;
        private readonly ITreasuriesManager _treasuriesManager;
        private readonly IBordersManager _bordersManager;
        private readonly IMatch3LevelManager _levelManager;
        private readonly Match3Museum.IPositionConverter _positionConverter;
        private readonly IWorkersManager _workersManager;
        private readonly IPoolManager _poolManager;
        private readonly INotificationsManager<M3GameNotifications> _notificationsManager;
        private readonly IFxItemGenerator _fxGenerator;
        private readonly Match3Museum.IObjectivesHandler _objectivesHandler;
        private readonly IFieldManager _fieldManager;

        /// <summary>
        /// Holds one entry per queued spark for each sending item. While any entry for an item
        /// remains, further removals of it queue nothing, and each landing spark removes one entry.
        /// </summary>
        private readonly List<IItem> _destroyedItems = new List<IItem>();
        /// <summary>
        /// Sparks waiting for a target. An entry stays here until a filter finds a slot, so a spark
        /// that finds no target is retried at the next remove phase.
        /// </summary>
        private readonly List<WaitSpawnSparkData> _waitSpawnSpark = new List<WaitSpawnSparkData>();
        /// <summary>
        /// Target filters in priority order; the first filter that matches any slot decides the
        /// target for a spark.
        /// </summary>
        private readonly List<Func<ISlot, bool>> _rulesForDestroyingItems = new List<Func<ISlot, bool>>();
        
        /// <summary>
        /// One queued spark: the slot it launches from and the two item types used to build its
        /// ItemDescription.
        /// </summary>
        private class WaitSpawnSparkData
        {
            private ISlot _slot;
            private ItemType _itemType;
            private ItemType _sparkType;

            public WaitSpawnSparkData(ISlot slot, ItemType itemType, ItemType sparkType)
            {
                _slot = slot;
                _itemType = itemType;
                _sparkType = sparkType;
            }

            public ISlot Slot
            {
                get { return _slot; }
            }

            public ItemType ItemType
            {
                get { return _itemType; }
            }

            public ItemType SparkType
            {
                get { return _sparkType; }
            }
        }

        public SpawnSparksRule(ISlotsManager slotsManager, IMatch3ObjectivesManager m3ObjectivesManager, ITreasuriesManager treasuriesManager, IBordersManager bordersManager, IMatch3LevelManager levelManager, Match3Museum.IPositionConverter positionConverter, IWorkersManager workersManager, IPoolManager poolManager, INotificationsManager<M3GameNotifications> notificationsManager, IFxItemGenerator fxGenerator, Match3Museum.IObjectivesHandler objectivesHandler, IFieldManager fieldManager)
        {
            _slotsManager = slotsManager;
            _m3ObjectivesManager = m3ObjectivesManager;
            _treasuriesManager = treasuriesManager;
            _bordersManager = bordersManager;
            _levelManager = levelManager;
            _positionConverter = positionConverter;
            _workersManager = workersManager;
            _poolManager = poolManager;
            _notificationsManager = notificationsManager;
            _fxGenerator = fxGenerator;
            _objectivesHandler = objectivesHandler;
            _fieldManager = fieldManager;

            // Finishing the game detaches slot handlers and drops pending sparks, slot
            // initialization attaches the handlers, and the end of each remove phase launches
            // queued sparks.
            _levelManager.BeforeMetaGameFinished += DoOnGameFinished;
            _slotsManager.Initialized += DoOnSlotsInitialized;
            _fieldManager.EndItemRemovePhase += HandleItemRemovePhase;

            // Priority runs from objective targets that still carry a blocker, to plain objective
            // targets, to slots next to a weight objective, to any blocker, to any damageable slot
            // without a booster. Example: with no objective targets and no weight neighbours on
            // the board, but with a slot whose item has HpFx 2, the fourth filter picks among such
            // slots.
            _rulesForDestroyingItems.Add(s => IsSlotWithTargetItem(s) && IsSlotCorrect(s) && IsSlotWithBlocker(s));
            _rulesForDestroyingItems.Add(s => IsSlotWithTargetItem(s) && IsSlotCorrect(s) && IsSlotWithoutBooster(s));
            _rulesForDestroyingItems.Add(s => IsSlotUnderCorona(s) && IsSlotCorrect(s) && IsSlotWithoutBooster(s));
            _rulesForDestroyingItems.Add(s => IsSlotCorrect(s) && IsSlotWithBlocker(s));
            _rulesForDestroyingItems.Add(s => IsSlotCorrect(s) && IsSlotWithoutBooster(s));
        }

        private void HandleItemRemovePhase(object sender, EventArgs e)
        {
            CheckSpawningStart();
        }

        private bool IsSlotWithoutBooster(ISlot slot)
        {
             // Filters that use this skip spark-sending items and slots with a bomb or lightning
             // on layer two.
             return slot != null 
                    && !IsSendSpark(slot) 
                    && slot.Layer2Item != ItemType.bomb_01 
                    && slot.Layer2Item != ItemType.bomb_02 
                    && slot.Layer2Item != ItemType.bomb_03 
                    && slot.Layer2Item != ItemType.bomb_04 
                    && slot.Layer2Item != ItemType.lightning;
        }

        private bool IsSlotCorrect(ISlot slot)
        {
            // A target needs an item in undefined state that accepts shovel damage, which is the
            // damage type the landing spark deals.
            return slot != null 
                   && slot.Item != null
                   && slot.CanTakeDamage(TypeDamage.Shovel)                  
                   && (slot.Item == null || slot.Item.ItemState == ItemState.undefined);
        }

        private bool IsSlotUnderCorona(ISlot slot)
        {
            // Example: for a slot at indices (3,4), the neighbour at (3,5) must hold a weight on
            // layer two, and weight must be an objective. This slot's own layer two must be
            // neither default nor unavailable, and borders must let the weight move from (3,5)
            // into this slot.
            if (slot == null || slot.IsNull || !IsSlotCorrect(slot)) return false;
            
            var weightSlot = _slotsManager.GetSlot(slot.SlotIndices + new Vector2Int(0, 1));
            
            if (weightSlot == null || weightSlot.IsNull || weightSlot.Layer2Item != ItemType.weight) return false;
            
            if (!_m3ObjectivesManager.IsObjectiveItem(ItemType.weight)) return false;
            
            if (slot.Layer2Item == default(ItemType) || slot.Layer2Item == ItemType.unavailable) return false;
            
            var moveResult = _bordersManager.CanMove(weightSlot, slot);
            
            if (moveResult != MoveResult.Success) return false;

            return true;
        }
        
        private bool IsSlotWithTargetItem(ISlot slot)
        {
            // The slot counts as a target when it is itself an objective, when it is a treasury
            // with hidden-layer HP left while big treasuries are an objective, or when it holds a
            // torch while coloured torches are an objective.
            return slot != null && !slot.IsNull && 
                   (_m3ObjectivesManager.IsObjectiveItem(slot)
                    || slot.Item != null && slot.Layer3Hidden != null && slot.Layer3Hidden.HP > 0 && _m3ObjectivesManager.IsObjectiveItem(ItemType.treasury_big) && _treasuriesManager.IsTreasury(slot)
                    || slot.Layer2Item == ItemType.torch && _m3ObjectivesManager.IsObjectiveItem(ItemType.torch_colored));
        }

        private bool IsSlotWithBlocker(ISlot slot)
        {
            // A blocker is an item with HpFx left or a locker with HP left; the locker case also
            // requires the slot to have no booster.
            return slot != null && !slot.IsNull
                   && (slot.Item != null && slot.Item.HpFx > 0 
                       || slot.Layer1Locker != null && slot.Layer1Locker.HP > 0 && IsSlotWithoutBooster(slot));
        }

        private bool IsSendSpark(ISlot slot)
        {
            return slot.Item != null 
                   && slot.Item.ItemProperties.DestroyBehaviours.Any(s => s.Behaviour == ItemMechanicBehaviour.SendSpark);
        }
        
        private bool CheckRemovedTorches(ISlot slot)
        { 
            // Nothing is queued unless the item sends sparks and has no entries left in
            // _destroyedItems from an earlier removal.
            if (slot.Item == null || !IsSendSpark(slot) || _destroyedItems.Contains(slot.Item))                                                   
                return false;
            
            var item = slot.Item;
            
            // CustomParam is the spark count. Example: 3 adds the item three times and queues
            // three sparks, so it can queue again only after all three have landed. With 0,
            // nothing is queued.
            var count = slot.Item.ItemProperties.DestroyBehaviours.First(s => s.Behaviour == ItemMechanicBehaviour.SendSpark).CustomParam;
            
            for (var i=0; i<count;i++) 
            {
                _destroyedItems.Add(item);                        
                // The spark type comes from the slot's layer-two item and the second description
                // value from Layer2ItemAdditional, both read at removal time.
                _waitSpawnSpark.Add(new WaitSpawnSparkData(slot, slot.Layer2ItemAdditional, ItemNamesHelper.GetSparkType(slot.Layer2Item)));       
            }

            return true;
        }

        private void DoOnItemRemoved(object sender, EventArgs e)
        {
            // The sender is the slot whose item was removed, as subscribed in
            // DoOnSlotsInitialized.
            var slot = (ISlot) sender;

            if (CheckRemovedTorches(slot)) return;
        }

        private void DoOnGameFinished(object sender, EventArgsGeneric<GameResultType, bool> e)
        {
            // Pending sparks are discarded and slot handlers are detached, so no queued spark from
            // this level is launched later.
            foreach (var slot in _slotsManager.GetAllSlots(s => true))
            {
                slot.ItemRemoved -= DoOnItemRemoved;
            }

            _waitSpawnSpark.Clear();
            _destroyedItems.Clear();
        }

        private void DoOnSlotsInitialized(object sender, EventArgs e)
        {
            foreach (var slot in _slotsManager.GetAllSlots(s => true))
            {
                slot.ItemRemoved += DoOnItemRemoved;
            }
            
            // Only the per-item entries are reset for the new board; _waitSpawnSpark is left as it
            // is.
            _destroyedItems.Clear();
        }

        private void CheckSpawningStart()
        {
            // Iterates a copy because launching a spark removes its entry from _waitSpawnSpark.
            foreach (var data in new List<WaitSpawnSparkData>(_waitSpawnSpark))
            {
                CheckSpawningStart(data);
            }
        }

        private void CheckSpawningStart(WaitSpawnSparkData data)
        {           
            // Captured now, so the landing handler removes one _destroyedItems entry for this item
            // even if the slot changes during the flight.
            var initiator = data.Slot.Item;
            
            foreach (var rule in _rulesForDestroyingItems)
            {                
                var slots = new List<ISlot>();
                // If a filter selects no slots, the loop moves on to the next, lower-priority
                // filter.
                slots.AddRange(_slotsManager.GetAllSlots(rule));

                if (slots.Count > 0)
                {
                    // Unity's integer Random.Range excludes the upper bound, so with 4 candidates
                    // the index is 0 to 3.
                    var slotToDestroy = slots[UnityEngine.Random.Range(0, slots.Count)];

                    if (slotToDestroy.Item != null)
                    {
                        // The mark stays on during the flight and is taken off when the spark
                        // lands.
                        slotToDestroy.Item.MarkAsDamaged();
                    }
                    
                    var sparkItem = new ItemDescription(data.SparkType, data.ItemType);
                    
                    // The worker flies the spark from the source slot to the target's position,
                    // converted from game to UI world coordinates.
                    var worker = _poolManager.Create<MoveItemWorker>(new List<ISlot>{data.Slot}, sparkItem, new MoveItemDestination(_positionConverter.ConvertPositionFromGameToUIWorld(slotToDestroy.Position)), new List<ItemDescription> { sparkItem });
                    _workersManager.AddWorker(worker);

                    EventHandler<EventArgsGeneric<object>> started = null;
                    // Each handler detaches itself on its first call, so it runs once even if the
                    // worker raises the event again.
                    started = (a, b) =>
                    {
                        worker.StartMovement -= started;

                        _notificationsManager.RaiseEvent(M3GameNotifications.vase_destruction_fly);
                    };

                    worker.StartMovement += started;
                    
                    EventHandler<EventArgsGeneric<object>> done = null;
                    done = (a, b) =>
                    {
                        worker.EndMovement -= done;

                        if (slotToDestroy.Item != null)
                        {
                            slotToDestroy.Item.RemoveDamagedMark();
                        }

                        _destroyedItems.Remove(initiator);

                        var allData = new List<SlotDamageData>();
                        
                        // An ItemHP of 0 means no item HP is left. In that case damage is applied
                        // only when a locker with HP remains; otherwise only the workers below
                        // run.
                        var emptyField = slotToDestroy.ItemHP == 0;

                        if (!emptyField)
                        {
                            slotToDestroy.SetDamage(new List<RemovedData>(), new Dictionary<int, int>(), data.Slot, 1f, TypeDamage.Shovel, allData, true, data.Slot);
                        }
                        else if (slotToDestroy.Layer1Locker != null && slotToDestroy.Layer1Locker.HP > 0)
                        {                            
                            slotToDestroy.SetDamage(new List<RemovedData>(), new Dictionary<int, int>(), data.Slot, 1f, TypeDamage.Shovel, allData, true, data.Slot);
                        }
                        
                        // The damaged mark is set again after damage and before the workers are
                        // queued.
                        if (slotToDestroy.Item != null)
                        {
                            slotToDestroy.Item.MarkAsDamaged();
                        }

                        // Queues a pike worker on the target and a SetDamageItemWorker for
                        // allData, adds the accumulated effect workers, and reports allData to
                        // objectives as shovel damage.
                        _workersManager.AddWorker(WorkersTypes.PikeWorker, slotToDestroy);
                        _workersManager.AddWorker(_poolManager.Create<SetDamageItemWorker>(allData));
                        _fxGenerator.AddAccumulatedWorkers();
                        _objectivesHandler.ProcessDestroyedItems(allData, TypeDamage.Shovel);
                    };

                    worker.EndMovement += done;

                    // Only a spark that found a target leaves the queue, and break stops at the
                    // first matching filter.
                    _waitSpawnSpark.Remove(data);
                    break;
                }
            }
        }
    }
}
