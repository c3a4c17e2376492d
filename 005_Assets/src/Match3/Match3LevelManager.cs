using System;
using Common;

namespace Match3
{
    /// <summary>
    /// Builds the board of each loaded level and starts play on it.
    /// </summary>
    public class Match3LevelManager : IMatch3LevelManager, IMatch3LoadState
    {
        private readonly IFieldManager _fieldManager;
        private readonly IGamePlayManager _gamePlayManager;
        private CurrencyPack _boosts;

        public event EventHandler MetaGameStarted;
        public event EventHandler<EventArgsGeneric<GameResultType, bool>> BeforeMetaGameFinished;
        public event EventHandler SomeActionOnLevel;
        public event EventHandler ExitFromMatch3;
        public event EventHandler StateChanged;

        public Match3LevelManager(ILevelDownloadingManager levelDownloadingManager, IFieldManager fieldManager, IGamePlayManager gamePlayManager,
            ISwapItemsManager swapItemsManager)
        {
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
