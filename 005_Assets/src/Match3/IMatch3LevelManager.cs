using System;
using Common;

namespace Match3
{
    public interface IMatch3LevelManager : IMetaGame<GameResultType>
    {
        event EventHandler SomeActionOnLevel;

        event EventHandler ExitFromMatch3;

        bool LevelStarted { get; }

        void SetBoosts(CurrencyPack boosts);
    }
}
