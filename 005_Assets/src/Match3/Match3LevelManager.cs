/*
 * Holds the live state of the current level: whether it is loading, whether it has started, and
 * how many turns or seconds are left. Other code listens to its events. A finished load resets
 * this state and raises MetaGameStarted, Finish raises the finishing events in a fixed order, and
 * Exit raises ExitFromMatch3. The objective checks, the shovel dig and the out-of-time finish do
 * not run inline; they are queued as pooled workers on the workers manager.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using Zenject;

namespace Match3
{
    /// <summary>
    /// Builds the board of each loaded level and starts play on it; a swap spends a turn (on a level
    /// played against time the clock runs instead), and the objectives are checked whenever the board
    /// is still. The chosen bomb and lightning boosts are put on the board; a double click fires the
    /// bomb under it; the shovel, while the chosen boosts hold one, digs out the item it is used on.
    /// </summary>
    public class Match3LevelManager : IMatch3LevelManager, IMatch3LoadState
    {
        private readonly IFieldManager _fieldManager;
        private readonly IGamePlayManager _gamePlayManager;
        private readonly ISlotsManager _slotsManager;
        private readonly IBombHandler _bombHandler;
        private readonly IMatchingHandler _matchingHandler;
        private readonly ILevelConfig _levelConfig;
        private readonly IMatch3ObjectivesManager _objectivesManager;
        private readonly IPoolManager _poolManager;
        private readonly IWorkersManager _workersManager;
        private readonly IEffectsManager _effectsManager;
        private readonly IGameLoop _gameLoop;
        /// <summary>
        /// Boost counts chosen for the level. Placing boosts and using the shovel take from this
        /// pack directly.
        /// </summary>
        private CurrencyPack _boosts;
        /// <summary>
        /// Seconds left on a timed level. It starts at the level's amount and only HandleTick
        /// counts it down.
        /// </summary>
        private float _timeLeft;
        /// <summary>
        /// Stops the clock from queueing more than one out-of-time finish.
        /// </summary>
        private bool _finishing;

        public event EventHandler MetaGameStarted;
        public event EventHandler<EventArgsGeneric<GameResultType, bool>> BeforeMetaGameFinished;
        public event EventHandler<EventArgsGeneric<GameResultType>> AfterMetaGameWon;
        public event EventHandler<EventArgsGeneric<ItemType, int>> ItemsCollected;
        public event EventHandler ForcedAdTime;
        public event EventHandler SomeActionOnLevel;
        public event EventHandler ExitFromMatch3;
        public event EventHandler StateChanged;

        public Match3LevelManager(ILevelDownloadingManager levelDownloadingManager, IFieldManager fieldManager, IGamePlayManager gamePlayManager,
            ISwapItemsManager swapItemsManager, ILevelConfig levelConfig, IMatch3ObjectivesManager objectivesManager, IPoolManager poolManager,
            IWorkersManager workersManager, [Inject(Id = "match3Loop")] IGameLoop gameLoop, IEffectsManager effectsManager,
            ISlotsManager slotsManager, IBombHandler bombHandler, IMatchingHandler matchingHandler, IInputManager inputManager, IIndicesHelper indicesHelper)
        {
            _slotsManager = slotsManager;
            _bombHandler = bombHandler;
            _matchingHandler = matchingHandler;
            // The clicked screen position becomes a slot index, and the second value from the
            // helper is discarded.
            inputManager.DoubleClick += (sender, e) => DoubleClick(indicesHelper.GetIndicesFromPosition(e.SomeObject, out _));
            _fieldManager = fieldManager;
            _gamePlayManager = gamePlayManager;
            _levelConfig = levelConfig;
            _objectivesManager = objectivesManager;
            _poolManager = poolManager;
            _workersManager = workersManager;
            _effectsManager = effectsManager;
            _gameLoop = gameLoop;
            levelDownloadingManager.LoadingStarted += HandleLoadingStarted;
            levelDownloadingManager.AfterLevelLoaded += HandleAfterLevelLoaded;
            swapItemsManager.AfterSwap += HandleAfterSwap;
            swapItemsManager.CountTurnsChanged += HandleCountTurnsChanged;
            fieldManager.ItemsMoveFinished += HandleItemsMoveFinished;
            gameLoop.Tick += HandleTick;
        }

        public bool LevelStarted { get; private set; }

        public bool IsLoading { get; private set; }

        /// <summary>
        /// True only while the level runs and the objectives manager reports every objective done.
        /// </summary>
        public bool IsWonPhaseStarted => LevelStarted && _objectivesManager.IsAllObjectivesDone;

        /// <summary>
        /// On a turn level this is the turns left. On a timed level it is the whole seconds left,
        /// rounded up.
        /// </summary>
        public int CountTurns { get; private set; }

        public void SetBoosts(CurrencyPack boosts)
        {
            _boosts = boosts;
        }

        public void DoubleClick(int index)
        {
            var slot = _slotsManager.GetSlot(index);
            // An action is reported only when there is a slot and the bomb handler reports an
            // explosion.
            if (slot != null && _bombHandler.Explode(slot))
            {
                SomeActionOnLevel?.Invoke(this, EventArgs.Empty);
            }
        }

        public void UseShovel(int index)
        {
            var slot = _slotsManager.GetSlot(index);
            // The shovel needs a slot holding an item and at least one shovel left in the chosen
            // boosts. Otherwise nothing is spent.
            if (slot == null || slot.Item == null || _boosts == null || _boosts.GetCount(CurrencyItemType.Shovels) <= 0)
            {
                return;
            }
            // One shovel is spent before the dig worker is queued.
            _boosts.SubstrackPack(CurrencyPack.FromItem(CurrencyItemType.Shovels, 1));
            var worker = _poolManager.Create<SpawnShovelWorker>(slot);
            // When the dig ends, the slot goes through ApplyPike with a fresh damage list.
            worker.EndWork += (sender, e) => _matchingHandler.ApplyPike(slot, new List<SlotDamageData>());
            _workersManager.AddWorker(worker);
            SomeActionOnLevel?.Invoke(this, EventArgs.Empty);
        }

        public void CollectItems(ItemType item, int count)
        {
            ItemsCollected?.Invoke(this, new EventArgsGeneric<ItemType, int>(item, count));
        }

        /// <summary>
        /// The same count goes to both turns and seconds, so 5 more turns on a timed level means 5
        /// more seconds. Clearing _finishing lets the clock run again.
        /// </summary>
        public void AddTurns(int count)
        {
            CountTurns += count;
            _timeLeft += count;
            _finishing = false;
        }

        public void Finish(GameResultType result)
        {
            // Cleared first, so ticks and item-move checks stop before any listener runs.
            LevelStarted = false;
            BeforeMetaGameFinished?.Invoke(this, new EventArgsGeneric<GameResultType, bool>(result, false));
            if (result == GameResultType.Win)
            {
                // Only a win raises this, which is when M3Reward pays its extra rewards.
                AfterMetaGameWon?.Invoke(this, new EventArgsGeneric<GameResultType>(result));
            }
            // Raised last, for every result.
            ForcedAdTime?.Invoke(this, EventArgs.Empty);
        }

        public void Exit()
        {
            ExitFromMatch3?.Invoke(this, EventArgs.Empty);
        }

        private void HandleLoadingStarted(object sender, EventArgs e)
        {
            IsLoading = true;
            StateChanged?.Invoke(this, EventArgs.Empty);
        }

        private void HandleAfterLevelLoaded(object sender, EventArgs e)
        {
            // The effects and the loop start before the board is built. Boosts go onto the new
            // board before play is initialised, and MetaGameStarted comes last, once the counters
            // are reset.
            _effectsManager.Enable();
            _gameLoop.Run();
            _fieldManager.CreateField();
            PlaceBoosts(CurrencyItemType.Bombs, ItemType.bomb_01);
            PlaceBoosts(CurrencyItemType.Lightnings, ItemType.lightning);
            PlaceBoosts(CurrencyItemType.BombsAndLightnings, ItemType.bomb_01, ItemType.lightning);
            IsLoading = false;
            StateChanged?.Invoke(this, EventArgs.Empty);
            CountTurns = _levelConfig.Amount;
            _timeLeft = _levelConfig.Amount;
            _finishing = false;
            LevelStarted = true;
            _gamePlayManager.Initialize();
            MetaGameStarted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Each chosen boost puts its items on random items of the new board and is taken from its
        /// count.
        /// </summary>
        private void PlaceBoosts(CurrencyItemType boost, params ItemType[] items)
        {
            // Each pass places one item of each listed type and then takes one boost away. For
            // example, 2 BombsAndLightnings places two bombs and two lightnings.
            for (; _boosts != null && _boosts.GetCount(boost) > 0; _boosts.SubstrackPack(CurrencyPack.FromItem(boost, 1)))
            {
                foreach (var item in items)
                {
                    // The candidate slots are read again for every item, so each pick sees the
                    // board after earlier replacements.
                    var slots = _slotsManager.GetAllSlots(s => s.IsMatchingItem);
                    _slotsManager.ReplaceItem(slots[UnityEngine.Random.Range(0, slots.Count)].Index, item);
                }
            }
        }

        private void HandleAfterSwap(object sender, EventArgsGeneric<int, int> e)
        {
            SomeActionOnLevel?.Invoke(this, EventArgs.Empty);
        }

        private void HandleCountTurnsChanged(object sender, EventArgs e)
        {
            // Only turn levels count turns here, and the count never drops below zero.
            if (_levelConfig.GameType is GameTypeNumberOfTurns && CountTurns > 0)
            {
                CountTurns--;
            }
        }

        private void HandleItemsMoveFinished(object sender, EventArgs e)
        {
            if (LevelStarted)
            {
                // Every time items stop moving while the level runs, a check of the objectives is
                // queued.
                _workersManager.AddWorker(_poolManager.Create<CheckAllObjectivesDoneWorker>());
            }
        }

        private void HandleTick(object sender, EventArgs e)
        {
            // The clock runs only on a started, timed level that is not already finishing and
            // still has objectives open.
            if (!LevelStarted || _finishing || !(_levelConfig.GameType is GameTypeTime) || _objectivesManager.IsAllObjectivesDone)
            {
                return;
            }
            _timeLeft -= Time.deltaTime;
            // For example, 2.3 seconds left shows 3, and -0.1 shows 0.
            CountTurns = (int)Math.Ceiling(Math.Max(_timeLeft, 0f));
            if (_timeLeft <= 0f)
            {
                // Set before queueing, so later ticks queue no second finish.
                _finishing = true;
                var worker = _poolManager.Create<FinishLevelWorker>();
                worker.Initialize(GameResultType.OutOfTime);
                _workersManager.AddWorker(worker);
            }
        }
    }
}
