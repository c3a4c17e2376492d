using System;
using System.Collections.Generic;
using System.Linq;
using Common;

namespace Match3
{
    /// <summary>
    /// Collects every run on the board, lets the items above fall into the holes, spawns new items
    /// on top and repeats until no run is left; then the input opens and the moves are checked.
    /// </summary>
    public class MatchingHandler : IMatchingHandler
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
        private HashSet<ISlot> _matched = new HashSet<ISlot>();
        private int _drops;
        private bool _ignoreShuffle;

        public MatchingHandler(IMatch3SearchHelper searchHelper, IRateDataCalculate rateDataCalculate, IWorkersManager workersManager, IPoolManager poolManager,
            ISlotsManager slotsManager, IFieldManager fieldManager, ILevelConfig levelConfig, IItemsGenerator itemsGenerator,
            ISlotPositionCalculate slotPositionCalculate, IShufflesHandler shufflesHandler, IInputManager inputManager)
        {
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
        }

        public void HandleAllMatch(bool ignoreShuffle = false)
        {
            _ignoreShuffle = ignoreShuffle;
            _matched = new HashSet<ISlot>();
            foreach (var group in _searchHelper.FindAll())
            {
                // FindAll gives a run once for each of its cells.
                if (group.All(_matched.Contains))
                {
                    continue;
                }
                var collected = group.Count(s => !_matched.Contains(s));
                _matched.UnionWith(group);
                var worker = _poolManager.Create<CollectItemWorker>();
                worker.Initialize(_rateDataCalculate.ClaclulateRateData(group));
                _workersManager.AddWorker(worker);
                _workersManager.AddWorker(_poolManager.Create<CollectedItemsWorker>(collected, group[0].Item.Type));
            }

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
            var size = _levelConfig.FieldSize;
            for (var x = 0; x < size.x; x++)
            {
                var free = 0;
                for (var y = 0; y < size.y; y++)
                {
                    var slot = _slotsManager.GetSlot(new UnityEngine.Vector2Int(x, y));
                    if (slot.Item == null)
                    {
                        continue;
                    }
                    if (y != free)
                    {
                        var to = _slotsManager.GetSlot(new UnityEngine.Vector2Int(x, free));
                        to.Item = slot.Item;
                        slot.Item = null;
                        MoveDown(to);
                    }
                    free++;
                }
                for (var y = free; y < size.y; y++)
                {
                    var to = _slotsManager.GetSlot(new UnityEngine.Vector2Int(x, y));
                    _fieldManager.CreateItem(to, _itemsGenerator.GetItem(), _slotPositionCalculate.GetPosition(new UnityEngine.Vector2Int(x, y + size.y - free)));
                    MoveDown(to);
                }
            }
        }

        private void MoveDown(ISlot to)
        {
            _drops++;
            _fieldManager.MoveItem(to, _dropBehaviour);
        }

        private void HandleItemDropped(object sender, EventArgsGeneric<MoveData> e)
        {
            _drops--;
            if (_drops == 0)
            {
                HandleAllMatch(_ignoreShuffle);
            }
        }
    }
}
