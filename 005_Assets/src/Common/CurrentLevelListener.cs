/*
 * Caches the current level number, chain type, analytics string and chain adapter, refreshing them
 * from the level info holder whenever it raises Changed. The level manager's events switch that
 * subscription: MetaGameStarted drops it, and ExitFromMatch3 restores it with an immediate
 * refresh, so the cached values stay frozen while match-3 runs.
 */
using System;
using Match3;
using Match3Museum;

namespace Common
{
    public class CurrentLevelListener: ICurrentLevelListener
    {
        public int LevelNumber { get; private set; }
        public string ChainTypeAnalytics { get; private set; }
        public LevelChainType ChainType { get; private set; }

        private readonly ILevelInfoHolder _levelInfoHolder;
        private ILevelChainAdapter _currentLevelChainAdapter;

        public CurrentLevelListener(ILevelInfoHolder levelInfoHolder, IMatch3LevelManager levelManager)
        {
            _levelInfoHolder = levelInfoHolder;
            levelManager.MetaGameStarted += DoWhenM3GameStarted;
            // If a level is already running at construction, the holder is not watched until
            // ExitFromMatch3 fires, and LevelNumber stays 0 until then.
            if (!levelManager.LevelStarted)
            {
                _levelInfoHolder.Changed += DoWhenCurrentLevelInfoChanged;
                UpdateCurrentLevelInfo();
            }
            levelManager.ExitFromMatch3 += LevelManagerOnExitFromMatch3;
        }

        private void LevelManagerOnExitFromMatch3(object sender, EventArgs eventArgs)
        {
            _levelInfoHolder.Changed += DoWhenCurrentLevelInfoChanged;
            UpdateCurrentLevelInfo();
        }

        private void DoWhenM3GameStarted(object sender, EventArgs e)
        {
            _levelInfoHolder.Changed -= DoWhenCurrentLevelInfoChanged;
        }

        private void DoWhenCurrentLevelInfoChanged(object sender, EventArgs e)
        {
            UpdateCurrentLevelInfo();
        }

        private void UpdateCurrentLevelInfo()
        {
            LevelNumber = _levelInfoHolder.GetLevelNumber();
            ChainType = _levelInfoHolder.LevelChainType;
            ChainTypeAnalytics = _levelInfoHolder.LevelChainTypeAnalyticsString;
            // Falls back to the holder's current chain when no adapter exists for the level's
            // chain type.
            _currentLevelChainAdapter = _levelInfoHolder.GetLevelChain(_levelInfoHolder.LevelChainType);
            if (_currentLevelChainAdapter == null)
            {
                _currentLevelChainAdapter = _levelInfoHolder.GetCurrentChain();
            }
        }
    }
}
