using System;
using Common;

namespace Match3
{
    public interface IMatch3LevelManager : IMetaGame<GameResultType>
    {
        event EventHandler SomeActionOnLevel;

        bool LevelStarted { get; }

        void SetBoosts(CurrencyPack boosts);

        void DoubleClick(int index);

        void UseShovel(int index);
    }
}
