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

        int GetLevelNumber();

        ILevelChainAdapter GetCurrentChain();

        ILevelChainAdapter GetLevelChain(LevelChainType chainType);

        void AddLevelChain(ILevelChainAdapter chain);

        void RemoveLevelChain(ILevelChainAdapter chain);
    }
}
