/*
 * Supplies the level chain that applies once the player reaches the configured maximum level. It
 * picks a random level number, stores it in player progress and exposes it as a zero-padded level
 * name. Allowed numbers come from server variables, which are parsed into half-open ranges;
 * generation draws across them weighted by their size and falls back to 1..MaxLevel when none are
 * usable. CompleteLevel only flags that a new number is needed, and ValidateLevelNumber must then
 * be called to draw and save it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Match3;
using UnityEngine;
using UnityEngine.Purchasing.MiniJSON;
using Common;
using LocalizationSystem;

namespace Match3Museum
{
    public class RandomLevelChainAdapter : ILevelChainAdapter, IDisposable
    {
        private const string LEVEL_NAME = "gd_level_";

        private readonly IPlayerProgress _playerData;
        private readonly ICommonLevelConfig _commonConfig;
        private readonly ISaveManager _saveManager;
        private readonly ILocalizationManager _localizationManager;
        private readonly IServerVariablesLoader _serverVariablesLoader;

        /// <summary>
        /// Each entry is a half-open range: x is the lowest allowed level and y is one past the
        /// highest, and entries are kept only when y &gt; x.
        /// </summary>
        private readonly List<Vector2Int> _levelRanges = new List<Vector2Int>();

        public RandomLevelChainAdapter(IPlayerProgress playerData, ICommonLevelConfig commonConfig,
            ISaveManager saveManager, ILocalizationManager localizationManager, IServerVariablesLoader serverVariablesLoader )
        {
            _playerData = playerData;
            _playerData.RandomLevelChanged += DoWhenRandomLevelChanged;
            _commonConfig = commonConfig;
            _saveManager = saveManager;
            _localizationManager = localizationManager;
            _serverVariablesLoader = serverVariablesLoader;
            NarrativeReward = new CurrencyItem(CurrencyItemType.Unknown, 0);

            _serverVariablesLoader.VariablesLoaded += HandleVariablesLoaded;
        }

        private void HandleVariablesLoaded(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // Cleared before parsing, so a reload without the key leaves no ranges and generation
            // falls back to the full level span.
            _levelRanges.Clear();

            if (e.SomeObject.HasKey("random_level_ranges"))
            {
                // A failure part way through stops parsing, but ranges already added before it are
                // kept.
                try
                {
                    const string minKey = "min";
                    const string maxKey = "max";

                    var ranges = Json.Deserialize(e.SomeObject.Get("random_level_ranges", string.Empty)) as List<object>;
                    if (ranges != null)
                    {
                        foreach (var rangeObject in ranges)
                        {
                            var range = rangeObject as Dictionary<string, object>;

                            var min = ParseUtils.Parse(minKey, range, 0);
                            var max = ParseUtils.Parse(maxKey, range, 0);

                            // Clamps each range into 1..MaxLevel+1. For example, with MaxLevel 100
                            // the entry {min:0, max:500} becomes [1,101), which covers levels 1 to
                            // 100.
                            min = Mathf.Max(min, 1);
                            max = Mathf.Min(max, _commonConfig.MaxLevel + 1);

                            // Drops ranges that are empty or inverted after clamping.
                            if (max <= min)
                            {
                                continue;
                            }

                            _levelRanges.Add(new Vector2Int(min, max));
                        }
                    }
                }
                catch
                {
                }
            }
        }

        public event EventHandler Changed;
        public bool IsActive
        {
            // The chain becomes active once the player's main level reaches MaxLevel.
            get { return _playerData.PlayerLevel >= _commonConfig.MaxLevel; }
        }

        public LevelChainType LevelChainType
        {
            get { return LevelChainType.Random; }
        }


        public string LevelName
        {
            get { return GetLevelName(LevelNumber); }
        }

        public int LevelNumber
        {
            get { return _playerData.PlayerRandomLevel; }
        }

        public bool IsFirstPass { get { return false; } }
        public List<string> GetNextLevelsNames(int levelsCountToCache)
        {
            return null;
        }

        public IBonusLevelInfoHolder BonusLevelInfoHolder { get; private set; }

        public string DisplayedLevelString
        {
            get { return _localizationManager.GetValue("random_level"); }
        }


        public CurrencyItem NarrativeReward { get; private set; }

        public int Priority { get { return 0; } }

        public string FullLevelNumber
        {
            get { return LevelNumber.ToString(); }
        }

        private int GenerateRandomLevelNumber()
        {
            // The int overload of Range excludes its upper bound, so the +1 yields 1..MaxLevel
            // inclusive.
            return UnityEngine.Random.Range(0, _commonConfig.MaxLevel) + 1;
        }

        private int GenerateRandomLevelNumberOnRanges()
        {
            // Counts all allowed numbers. For example, ranges [1,11) and [50,61) give 10 + 11 =
            // 21.
            int totalNumbers = _levelRanges.Sum(c => c.y - c.x);

            if (totalNumbers <= 0)
            {
                return GenerateRandomLevelNumber();
            }

            int intervalStart = UnityEngine.Random.Range(0, totalNumbers);
            // Subtracts each range's size until the draw falls inside one. In the example, a draw
            // of 13 skips the first range (13 - 10 = 3) and returns 50 + 3 = 53.
            for (int index = 0; index < _levelRanges.Count; index++)
            {
                var interval = _levelRanges[index].y - _levelRanges[index].x;
                if (interval > intervalStart)
                {
                    return intervalStart + _levelRanges[index].x;
                }

                intervalStart -= interval;
            }

            return GenerateRandomLevelNumber();
        }

        public void CompleteLevel(LevelChainType chainType, int level)
        {
            if (chainType == this.LevelChainType)
            {
                // Only a completion of this chain type sets the flag; the new number is produced
                // later by ValidateLevelNumber.
                _playerData.IsPlayerRandomLevelGenerationNeeded = true;
                _playerData.PlayerLevel = _playerData.PlayerLevel;
            }
        }

        public void ValidateLevelNumber()
        {
            // Zero means no number is stored yet. In either case a new number is drawn, the flag
            // is cleared and progress is saved so the choice persists.
            if (_playerData.PlayerRandomLevel == 0 || _playerData.IsPlayerRandomLevelGenerationNeeded)
            {
                _playerData.PlayerRandomLevel = GenerateRandomLevelNumberOnRanges();
                _playerData.IsPlayerRandomLevelGenerationNeeded = false;
                _saveManager.Save(false, false);
            }
        }

        private string GetLevelName(int number)
        {
            // For example, level 7 becomes gd_level_0007. Numbers of five or more digits are not
            // truncated.
            return LEVEL_NAME + number.ToString().PadLeft(4, '0');
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Runs when player progress reports a new random level and forwards it as this adapter's
        /// Changed event.
        /// </summary>
        void DoWhenRandomLevelChanged(object sender, EventArgs e)
        {
            OnChanged();
        }

        protected virtual void OnChanged()
        {
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }

        public string LevelChainTypeAnalyticsString => this.LevelChainType.ToString();
    }
}
