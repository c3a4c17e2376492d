/*
 * Keeps the objectives of the current level and reports overall progress. It also runs a
 * three-stage event pass over slots destroyed by a hit: listeners fill shared dictionaries, and
 * the counts they put into one of them are queued as collected-item workers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common;
using Match3Museum;

namespace Match3
{
    /// <summary>
    /// Builds the objectives of each loaded level from its file and follows their counts; the
    /// slots a hit destroys go to the listeners, and what they add from them is collected.
    /// </summary>
    public class Match3ObjectivesManager : IMatch3ObjectivesManager, IObjectivesHandler
    {
        private readonly IPoolManager _poolManager;
        private readonly ILevelConfig _levelConfig;
        private readonly IWorkersManager _workersManager;
        /// <summary>
        /// Replaced as a whole on each level load.
        /// </summary>
        private List<IMatch3Objective> _objectives = new List<IMatch3Objective>();

        public event EventHandler ProgressChanged;
        public event EventHandler<EventArgsGeneric<List<IMatch3Objective>>> BeforeObjectivesLoaded;
        public event EventHandler<EventArgsGeneric<List<SlotDamageData>, TypeDamage>> DestroyedItemsProcessingStarted;
        public event EventHandler<EventArgsGeneric<SlotDamageData, ISlot, Dictionary<ItemDescription, int>, Dictionary<ItemDescription, List<MovedToHudData>>>> DestroyedItemProcessing;
        public event EventHandler<EventArgsGeneric<List<SlotDamageData>, TypeDamage>> DestroyedItemsProcessingFinished;

        public Match3ObjectivesManager(IPoolManager poolManager, ILevelConfig levelConfig, ILevelDownloadingManager levelDownloadingManager, IWorkersManager workersManager)
        {
            _poolManager = poolManager;
            _levelConfig = levelConfig;
            _workersManager = workersManager;
            levelDownloadingManager.AfterLevelLoaded += HandleAfterLevelLoaded;
        }

        /// <summary>
        /// False when the level has no objectives, so an empty list never counts as won.
        /// </summary>
        public bool IsAllObjectivesDone => _objectives.Count > 0 && _objectives.All(o => o.IsDone);

        /// <summary>
        /// The share of all target amounts already collected. For example, totals 10 and 5 with 4
        /// and 0 left gives 1 - 4/15, about 0.73.
        /// </summary>
        public float Progress => _objectives.Count == 0 ? 0f : 1f - (float)_objectives.Sum(o => o.Amount) / _objectives.Sum(o => o.TotalAmount);

        public ReadOnlyCollection<IMatch3Objective> GetObjectives()
        {
            return _objectives.AsReadOnly();
        }

        public bool IsObjectiveItem(ItemType itemType)
        {
            return _objectives.Any(o => o.ItemType == itemType);
        }

        public void ProcessDestroyedItems(List<SlotDamageData> damageData, TypeDamage typeDamage)
        {
            DestroyedItemsProcessingStarted?.Invoke(this, new EventArgsGeneric<List<SlotDamageData>, TypeDamage>(damageData, typeDamage));
            var willRemove = new Dictionary<ItemDescription, int>();
            var willAnimate = new Dictionary<ItemDescription, List<MovedToHudData>>();
            foreach (var data in damageData)
            {
                // Both dictionaries are shared by every slot's event, so listeners add to running
                // totals across the whole hit.
                DestroyedItemProcessing?.Invoke(this, new EventArgsGeneric<SlotDamageData, ISlot, Dictionary<ItemDescription, int>, Dictionary<ItemDescription, List<MovedToHudData>>>(data, data.slot, willRemove, willAnimate));
            }
            foreach (var pair in willRemove)
            {
                // Each item kind the listeners marked for removal becomes one worker, carrying its
                // count and main type.
                _workersManager.AddWorker(_poolManager.Create<CollectedItemsWorker>(pair.Value, pair.Key.MainType));
            }
            DestroyedItemsProcessingFinished?.Invoke(this, new EventArgsGeneric<List<SlotDamageData>, TypeDamage>(damageData, typeDamage));
        }

        private void HandleAfterLevelLoaded(object sender, EventArgs e)
        {
            // The old objectives are stopped before they are replaced.
            _objectives.ForEach(o => o.Stop());
            // Each configured objective becomes a pooled MoveItemsObjective built from its value
            // and key.
            _objectives = _levelConfig.Objectives.Select(o => (IMatch3Objective)_poolManager.Create<MoveItemsObjective>(o.Value, o.Key)).ToList();
            // Listeners see the new objectives before any of them runs.
            BeforeObjectivesLoaded?.Invoke(this, new EventArgsGeneric<List<IMatch3Objective>>(_objectives));
            foreach (var objective in _objectives)
            {
                // A change in any objective is relayed as overall progress.
                objective.Changed += (s, a) => ProgressChanged?.Invoke(this, EventArgs.Empty);
                objective.Run();
            }
        }
    }
}
