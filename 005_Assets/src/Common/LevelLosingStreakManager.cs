/*
 * Counts consecutive match-3 losses separately for each level chain type. The counts persist in a
 * nested repository under NEW_LOSING_STREAK_KEY. The dictionary is rebuilt when the game
 * initializator raises UpdateGameStateFromRepository, and written back, keyed by enum name, when
 * the save manager raises BeforeSavingToRepository. In between, a loss increments a chain's count,
 * while a completion or an explicit reset sets it to zero.
 */
using System;
using System.Collections.Generic;
using Match3Museum;


namespace Common
{
    public class LevelLosingStreakManager : ILevelLosingStreakManager
    {
        public const string NEW_LOSING_STREAK_KEY = "losing_streak_chains";

        private readonly IGameInitializator _gameInitializator;
        private readonly ISaveManager _saveManager;

        private Dictionary<LevelChainType, int> _losingStreakDictionary = new Dictionary<LevelChainType, int>();

        public LevelLosingStreakManager(IGameInitializator gameInitializator, ISaveManager saveManager)
        {
            _gameInitializator = gameInitializator;
            _saveManager = saveManager;

            _gameInitializator.UpdateGameStateFromRepository += GameInitializatorOnUpdateGameState;
            _saveManager.BeforeSavingToRepository += SaveManagerOnBeforeSaving;
        }

        private void GameInitializatorOnUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            _losingStreakDictionary.Clear();
            foreach (var pair in e.SomeObject.GetNestedRepository(NEW_LOSING_STREAK_KEY).GetRawDictionary())
            {
                // Only keys that match a LevelChainType member name are loaded. Any other stored
                // key is dropped here and is not written on the next save.
                if (Enum.IsDefined(typeof(LevelChainType), pair.Key))
                {
                    var key = (LevelChainType)Enum.Parse(typeof(LevelChainType), pair.Key);
                    // The value goes through ToString, so any stored numeric type parses; a
                    // non-integer text throws FormatException.
                    var value = int.Parse(pair.Value.ToString());
                    _losingStreakDictionary[key] = value;
                }
            }
        }

        private void SaveManagerOnBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            var repo = new Dictionary<string, object>();
            foreach (var pair in _losingStreakDictionary)
            {
                repo.Add(pair.Key.ToString(), pair.Value);
            }
            e.SomeObject.Put(NEW_LOSING_STREAK_KEY, repo);
        }

        public int GetLosingStreak(LevelChainType chainType)
        {
            // An unknown chain type reads as 0 without adding an entry.
            return !_losingStreakDictionary.ContainsKey(chainType) ? 0 : _losingStreakDictionary[chainType];
        }

        public void LoseLevel(LevelChainType chainType)
        {
            Match3Finished(false, chainType);
        }

        public void CompleteLevel(LevelChainType chainType)
        {
            Match3Finished(true, chainType);
        }

        public void ResetStreak(LevelChainType levelChainType)
        {
            _losingStreakDictionary[levelChainType] = 0;
        }

        private void Match3Finished(bool win, LevelChainType chainType)
        {
            if (!_losingStreakDictionary.ContainsKey(chainType))
            {
                _losingStreakDictionary.Add(chainType, 0);
            }

            if (!win)
            {
                _losingStreakDictionary[chainType]++;
            }
            else
            {
                _losingStreakDictionary[chainType] = 0;
            }
        }
    }
}
