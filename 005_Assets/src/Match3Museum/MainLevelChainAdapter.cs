/*
 * Adapts the player's main progress counter to the level chain interface. The next level is always
 * one past PlayerLevel, and the chain stays active until PlayerLevel reaches the configured
 * maximum. LevelChanged from the progress object is re-raised as Changed until Dispose removes the
 * subscription.
 */
using System;
using System.Collections.Generic;
using Common;
using Match3;

namespace Match3Museum
{
    public class MainLevelChainAdapter : ILevelChainAdapter, IDisposable
    {
        private const string LevelNamePrefix = "gd_level_";
        public event EventHandler Changed;
        private readonly IPlayerProgress _playerData;
        private readonly ICommonLevelConfig _commonConfig;

		public MainLevelChainAdapter(IPlayerProgress playerData, ICommonLevelConfig commonConfig)
        {
	        _playerData = playerData;
            _playerData.LevelChanged += HandleLevelChanged;
	        _commonConfig = commonConfig;
            NarrativeReward = new CurrencyItem(CurrencyItemType.Stars, 1);
        }

        private void HandleLevelChanged(object sender, EventArgs e)
        {
            OnChanged();
        }

        public int Priority => 1;

        public bool IsActive
        {
            get { return _playerData.PlayerLevel < _commonConfig.MaxLevel; }
        }

	    public LevelChainType LevelChainType => LevelChainType.Main;

	    public string LevelName => GetLevelName(LevelNumber);

	    /// <summary>
	    /// PlayerLevel 0 gives level 1, the first one to play.
	    /// </summary>
	    public int LevelNumber => _playerData.PlayerLevel + 1;

        public string FullLevelNumber => LevelNumber.ToString();

        public bool IsFirstPass => true;

	    public List<string> GetNextLevelsNames(int levelsCountToCache)
        {
            var list = new List<string>();
	        for(int i = 1; i <= levelsCountToCache; i++) {
		        // Lists up to levelsCountToCache levels after the current one, capped at MaxLevel;
		        // for example, PlayerLevel 5, a count of 3 and MaxLevel 8 give levels 7 and 8.
		        int newLevel = i + LevelNumber;
		        if(newLevel <= _commonConfig.MaxLevel) 
					list.Add(GetLevelName(newLevel));
	        }
            return list;
        }

        public IBonusLevelInfoHolder BonusLevelInfoHolder { get; private set; }



        /// <summary>
        /// Gives the same value as FullLevelNumber.
        /// </summary>
        public string DisplayedLevelString => (_playerData.PlayerLevel + 1).ToString();

        public CurrencyItem NarrativeReward { get; private set; }

        public void ValidateLevelNumber()
        {
        }

        public void CompleteLevel(LevelChainType chainType, int level) {
	        // Completions reported for other chains are ignored.
	        if(chainType != LevelChainType)
		        return;
	        _playerData.PlayerLevel += 1;
        }

        private string GetLevelName(int number) {
	        // Pads to four digits, so 7 becomes gd_level_0007; longer numbers are kept whole.
	        return LevelNamePrefix + number.ToString().PadLeft(4, '0');
        }

        protected virtual void OnChanged()
        {
            var handler = Changed;
            handler?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            _playerData.LevelChanged -= HandleLevelChanged;
        }

        public string LevelChainTypeAnalyticsString => LevelChainType.ToString();
    }
}
