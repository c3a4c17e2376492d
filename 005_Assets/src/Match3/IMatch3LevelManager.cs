using System;
using Common;

namespace Match3
{
    public interface IMatch3LevelManager
    {
        event EventHandler MetaGameStarted;

        bool LevelStarted { get; }

        void SetBoosts(CurrencyPack boosts);
    }
}
