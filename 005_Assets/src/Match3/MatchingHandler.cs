/*
 * Runs the board cascade. HandleAllMatch damages every run it finds and queues workers for them.
 * When the workers are done, HandleAllWorkDone removes the matched items and Drop refills the
 * holes. Drop counts the item animations it starts, and when the last one lands the search runs
 * again. The cascade ends when a search finds nothing: input is unlocked and, unless asked not to,
 * a shuffle check runs. _matched is shared between these steps and also collects the items Remove
 * is asked to take away.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;

namespace Match3
{
    /// <summary>
    /// Collects every run on the board (its slots take a match's damage), lets the items above
    /// fall into the holes where no wall holds them, sliding down beside a wall when none can fall
    /// straight, spawns new items on top and repeats until no run is left; then the input opens
    /// and the moves are checked. Items removed by a boost go the same way and count as collected.
    /// </summary>
    public class MatchingHandler : IMatchingHandler, IRemoveItems
    {
        private readonly IMatch3SearchHelper _searchHelper;
        private readonly IRateDataCalculate _rateDataCalculate;
        private readonly IWorkersManager _workersManager;
        private readonly IPoolManager _poolManager;
        private readonly ISlotsManager _slotsManager;
        private readonly IFieldManager _fieldManager;
        private readonly ILevelConfig _levelConfig;
        private readonly IItemsGenerator _itemsGenerator;
        private readonly ISlotPositionCalculate _slotPositionCalculate;
        private readonly IShufflesHandler _shufflesHandler;
        private readonly IInputManager _inputManager;
        private readonly IItemMoveBehaviour _dropBehaviour;
        private readonly ISlotDamageHandler _slotDamageHandler;
        private readonly IItemMoveValidator _itemMoveValidator;
        private readonly Match3Museum.IObjectivesHandler _objectivesHandler;
        /// <summary>
        /// Slots to clear once the current workers finish.
        /// </summary>
        private HashSet<ISlot> _matched = new HashSet<ISlot>();
        /// <summary>
        /// Item drop animations still running. When it returns to zero, the next match search
        /// starts.
        /// </summary>
        private int _drops;
        /// <summary>
        /// Kept for the whole cascade, so later searches honour the first call's choice.
        /// </summary>
        private bool _ignoreShuffle;

        public MatchingHandler(IMatch3SearchHelper searchHelper, IRateDataCalculate rateDataCalculate, IWorkersManager workersManager, IPoolManager poolManager,
            ISlotsManager slotsManager, IFieldManager fieldManager, ILevelConfig levelConfig, IItemsGenerator itemsGenerator,
            ISlotPositionCalculate slotPositionCalculate, IShufflesHandler shufflesHandler, IInputManager inputManager,
            ISlotDamageHandler slotDamageHandler, IItemMoveValidator itemMoveValidator, Match3Museum.IObjectivesHandler objectivesHandler)
        {
            _objectivesHandler = objectivesHandler;
            _searchHelper = searchHelper;
            _rateDataCalculate = rateDataCalculate;
            _workersManager = workersManager;
            _poolManager = poolManager;
            _slotsManager = slotsManager;
            _fieldManager = fieldManager;
            _levelConfig = levelConfig;
            _itemsGenerator = itemsGenerator;
            _slotPositionCalculate = slotPositionCalculate;
            _shufflesHandler = shufflesHandler;
            _inputManager = inputManager;
            _slotDamageHandler = slotDamageHandler;
            _itemMoveValidator = itemMoveValidator;
            // One drop behaviour is created up front and reused for every falling item.
            _dropBehaviour = _poolManager.Create<ItemDropBehaviour>();
            _dropBehaviour.ItemMoveDone += HandleItemDropped;
            _workersManager.AllWorkDone += HandleAllWorkDone;
        }

        public void Handle(int indexFrom, int indexTo, bool fromInput, bool ignoreShuffle = false)
        {
            HandleAllMatch(ignoreShuffle);
        }

        public void ApplyPike(ISlot slot, List<SlotDamageData> damageData)
        {
            // The slot is both the source and the target of the shovel damage, with full strength
            // 1 and a fresh handled-slot map.
            _slotDamageHandler.HandleDamage(new List<RemovedData>(), new Dictionary<int, int>(), slot, slot, 1f, TypeDamage.Shovel, damageData, true, slot);
            _objectivesHandler.ProcessDestroyedItems(damageData, TypeDamage.Shovel);
            Remove(slot.Layer2Item, new List<ISlot> { slot }, true);
        }

        public void Remove(ItemType itemType, List<ISlot> arrSlots, bool withWorkers)
        {
            _inputManager.LockInput();
            _fieldManager.LastMovedState = true;
            // Slots without an item are left out of both the removal and the count.
            var removed = arrSlots.Where(s => s.Item != null).ToList();
            _matched.UnionWith(removed);
            // One collected-items worker is queued for each item type among the removed slots.
            foreach (var group in removed.GroupBy(s => s.Layer2Item))
            {
                _workersManager.AddWorker(_poolManager.Create<CollectedItemsWorker>(group.Count(), group.Key));
            }
            if (!withWorkers)
            {
                // The caller's workers play the removal; without any, the items go at once.
                if (!_workersManager.IsBusy)
                {
                    HandleAllWorkDone(this, EventArgs.Empty);
                }
                return;
            }
            var worker = _poolManager.Create<RemoveItemWorker>();
            worker.Initialize(true, removed.Select(s => new RemovedItemData { itemType = s.Layer2Item, slot = s, item = s.Item }).ToList());
            _workersManager.AddWorker(worker);
        }

        public void HandleAllMatch(bool ignoreShuffle = false)
        {
            _ignoreShuffle = ignoreShuffle;
            // A new set for each search. The same set is then read by HandleAllWorkDone.
            _matched = new HashSet<ISlot>();
            foreach (var group in _searchHelper.FindAll())
            {
                // FindAll gives a run once for each of its cells.
                if (group.All(_matched.Contains))
                {
                    continue;
                }
                // Counts only cells no earlier run took. For example, a row of 3 and a column of 3
                // sharing a corner count 3 and then 2.
                var collected = group.Count(s => !_matched.Contains(s));
                _matched.UnionWith(group);
                var worker = _poolManager.Create<CollectItemWorker>();
                worker.Initialize(_rateDataCalculate.ClaclulateRateData(group));
                _workersManager.AddWorker(worker);
                _workersManager.AddWorker(_poolManager.Create<CollectedItemsWorker>(collected, group[0].Item.Type));
            }
            var handledSlots = new Dictionary<int, int>();
            var damageData = new List<SlotDamageData>();
            // The shared handled map stops a slot hit by two runs from being damaged twice.
            foreach (var slot in _matched)
            {
                _slotDamageHandler.HandleDamage(new List<RemovedData>(), handledSlots, slot, slot, 1f, TypeDamage.Match | TypeDamage.SpecialDestroyAnimation, damageData, true, slot);
            }
            _objectivesHandler.ProcessDestroyedItems(damageData, TypeDamage.Match | TypeDamage.SpecialDestroyAnimation);

            // With no run, the cascade ends here. With runs, input stays locked until the workers
            // finish and HandleAllWorkDone takes over.
            if (_matched.Count == 0)
            {
                _inputManager.UnLockInput();
                _fieldManager.LastMovedState = false;
                if (!_ignoreShuffle)
                {
                    _shufflesHandler.Handle();
                }
            }
        }

        private void HandleAllWorkDone(object sender, EventArgs e)
        {
            // Worker batches with nothing matched do not start a refill.
            if (_matched.Count == 0)
            {
                return;
            }
            foreach (var slot in _matched)
            {
                _fieldManager.RemoveItem(slot);
            }
            _matched.Clear();
            Drop();
        }

        private void Drop()
        {
            // New items per column in this refill. They are stacked above the top row, so the
            // second new item in a column starts one row higher than the first.
            var spawned = new int[_levelConfig.FieldSize.x];
            for (var moved = true; moved;)
            {
                moved = false;
                // Straight fall: a hole with no slot above gets a new item, and a hole under a
                // movable item takes it.
                foreach (var slot in _slotsManager.GetAllSlots(s => s.Item == null))
                {
                    var above = _slotsManager.GetSlot(slot.SlotIndices + UnityEngine.Vector2Int.up);
                    if (above == null)
                    {
                        var x = slot.SlotIndices.x;
                        _fieldManager.CreateItem(slot, _itemsGenerator.GetItem(), _slotPositionCalculate.GetPosition(new UnityEngine.Vector2Int(x, _levelConfig.FieldSize.y + spawned[x]++)));
                        moved = true;
                    }
                    else if (_itemMoveValidator.CanMove(above, slot) == MoveResult.Success)
                    {
                        moved = Fall(above, slot);
                    }
                }
                // The diagonal slide is tried only in a pass with no straight move. One slide per
                // pass, then the straight fall runs again.
                foreach (var slot in moved ? new List<ISlot>() : _slotsManager.GetAllSlots(s => s.Item == null))
                {
                    var from = new[] { -1, 1 }.Select(dx => _slotsManager.GetSlot(slot.SlotIndices + new UnityEngine.Vector2Int(dx, 1)))
                        .FirstOrDefault(s => s != null && _itemMoveValidator.CanMove(s, slot) == MoveResult.Success);
                    if (from != null)
                    {
                        moved = Fall(from, slot);
                        break;
                    }
                }
            }
            // Only items not yet at their slot's position are animated, and each one is counted in
            // _drops.
            foreach (var slot in _slotsManager.GetAllSlots(s => s.Item != null && s.Item.GameObject.transform.localPosition != s.Position))
            {
                MoveDown(slot);
            }
            // If nothing needed to move, the next search starts at once instead of waiting for a
            // landing.
            if (_drops == 0)
            {
                HandleAllMatch(_ignoreShuffle);
            }
        }

        private static bool Fall(ISlot from, ISlot to)
        {
            // Only the slot contents change here. MoveDown later plays the movement.
            to.Item = from.Item;
            from.Item = null;
            return true;
        }

        private void MoveDown(ISlot to)
        {
            _drops++;
            _fieldManager.MoveItem(to, _dropBehaviour);
        }

        private void HandleItemDropped(object sender, EventArgsGeneric<MoveData> e)
        {
            _drops--;
            // The last landing starts the next search of the cascade.
            if (_drops == 0)
            {
                HandleAllMatch(_ignoreShuffle);
            }
        }
    }
}
