using System;

namespace Match3Museum
{
    /// <summary>
    /// The level chains; the active one of the highest priority gives the level to play.
    /// </summary>
    public interface ILevelInfoHolder
    {
        event EventHandler Changed;

        string LevelName { get; }

        LevelChainType LevelChainType { get; }

        string LevelChainTypeAnalyticsString { get; }

        /// <summary>
        /// Whether the current chain's level is played for the first time.
        /// </summary>
        bool IsFirstPass { get; }

        int GetLevelNumber();

        ILevelChainAdapter GetCurrentChain();

        ILevelChainAdapter GetLevelChain(LevelChainType chainType);

        void AddLevelChain(ILevelChainAdapter chain);

        void RemoveLevelChain(ILevelChainAdapter chain);
    }
}
