/*
 * Contract for one level chain that callers can rank by Priority, filter by IsActive, and query
 * for current level identity, display strings and narrative reward. It also reports completed
 * levels and exposes a Changed event, and it is disposable.
 */
namespace Match3Museum
{
	using System;
	using System.Collections.Generic;
	using Common;

	public interface ILevelChainAdapter : IDisposable
    {
        event EventHandler Changed;

        int Priority { get; }

        bool IsActive { get; }

        LevelChainType LevelChainType { get; }

        string LevelName { get; }

        int LevelNumber { get; }

        string FullLevelNumber { get; }

        bool IsFirstPass { get; }

        /// <summary>
        /// The argument is the number of upcoming level names the caller wants listed.
        /// </summary>
        List<string> GetNextLevelsNames(int levelsCountToCache);

        IBonusLevelInfoHolder BonusLevelInfoHolder { get; }

        string DisplayedLevelString { get; }

        CurrencyItem NarrativeReward { get; }

        void ValidateLevelNumber();

        void CompleteLevel(LevelChainType chainType, int level);
        string LevelChainTypeAnalyticsString { get; }
    }
}
