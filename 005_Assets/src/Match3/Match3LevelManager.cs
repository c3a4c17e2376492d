using System;
using System.Collections.Generic;
using Common;

namespace Match3
{
    /// <summary>
    /// Builds the board of each loaded level and starts play on it. A double click fires the bomb
    /// under it; the shovel, while the chosen boosts hold one, digs out the item it is used on.
    /// </summary>
    public class Match3LevelManager : IMatch3LevelManager, IMatch3LoadState
    {
        private readonly IFieldManager _fieldManager;
        private readonly IGamePlayManager _gamePlayManager;
        private readonly ISlotsManager _slotsManager;
        private readonly IBombHandler _bombHandler;
        private readonly IWorkersManager _workersManager;
        private readonly IPoolManager _poolManager;
        private readonly IMatchingHandler _matchingHandler;
        private CurrencyPack _boosts;

        public event EventHandler MetaGameStarted;
        public event EventHandler<EventArgsGeneric<GameResultType, bool>> BeforeMetaGameFinished;
        public event EventHandler SomeActionOnLevel;
        public event EventHandler StateChanged;

        public Match3LevelManager(ILevelDownloadingManager levelDownloadingManager, IFieldManager fieldManager, IGamePlayManager gamePlayManager,
            ISwapItemsManager swapItemsManager, ISlotsManager slotsManager, IBombHandler bombHandler, IWorkersManager workersManager, IPoolManager poolManager,
            IMatchingHandler matchingHandler, IInputManager inputManager, IIndicesHelper indicesHelper)
        {
            _slotsManager = slotsManager;
            _bombHandler = bombHandler;
            _workersManager = workersManager;
            _poolManager = poolManager;
            _matchingHandler = matchingHandler;
            inputManager.DoubleClick += (sender, e) => DoubleClick(indicesHelper.GetIndicesFromPosition(e.SomeObject, out _));
            _fieldManager = fieldManager;
            _gamePlayManager = gamePlayManager;
            levelDownloadingManager.LoadingStarted += HandleLoadingStarted;
            levelDownloadingManager.AfterLevelLoaded += HandleAfterLevelLoaded;
            swapItemsManager.AfterSwap += HandleAfterSwap;
        }

        public bool LevelStarted { get; private set; }

        public bool IsLoading { get; private set; }

        public void SetBoosts(CurrencyPack boosts)
        {
            _boosts = boosts;
        }

        public void DoubleClick(int index)
        {
            var slot = _slotsManager.GetSlot(index);
            if (slot != null && _bombHandler.Explode(slot))
            {
                SomeActionOnLevel?.Invoke(this, EventArgs.Empty);
            }
        }

        public void UseShovel(int index)
        {
            var slot = _slotsManager.GetSlot(index);
            if (slot == null || slot.Item == null || _boosts == null || _boosts.GetCount(CurrencyItemType.Shovels) <= 0)
            {
                return;
            }
            _boosts.SubstrackPack(CurrencyPack.FromItem(CurrencyItemType.Shovels, 1));
            var worker = _poolManager.Create<SpawnShovelWorker>(slot);
            worker.EndWork += (sender, e) => _matchingHandler.ApplyPike(slot, new List<SlotDamageData>());
            _workersManager.AddWorker(worker);
            SomeActionOnLevel?.Invoke(this, EventArgs.Empty);
        }

        private void HandleLoadingStarted(object sender, EventArgs e)
        {
            IsLoading = true;
            StateChanged?.Invoke(this, EventArgs.Empty);
        }

        private void HandleAfterLevelLoaded(object sender, EventArgs e)
        {
            _fieldManager.CreateField();
            IsLoading = false;
            StateChanged?.Invoke(this, EventArgs.Empty);
            LevelStarted = true;
            _gamePlayManager.Initialize();
            MetaGameStarted?.Invoke(this, EventArgs.Empty);
        }

        private void HandleAfterSwap(object sender, EventArgsGeneric<int, int> e)
        {
            SomeActionOnLevel?.Invoke(this, EventArgs.Empty);
        }
    }
}
