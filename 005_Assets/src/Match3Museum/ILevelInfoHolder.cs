using System;

namespace Match3Museum
{
    public interface ILevelInfoHolder
    {
        event EventHandler Changed;

        string LevelName { get; }

        LevelChainType LevelChainType { get; }

        int GetLevelNumber();
    }
}
