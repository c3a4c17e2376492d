using System;
using Common;

namespace Match3
{
    public interface IMatch3LevelManager : IMetaGame<GameResultType>
    {
        event EventHandler SomeActionOnLevel;

        event EventHandler<EventArgsGeneric<ItemType, int>> ItemsCollected;

        event EventHandler<EventArgsGeneric<GameResultType>> AfterMetaGameWon;

        /// <summary>
        /// Raised at each level's end, when a forced ad may be shown.
        /// </summary>
        event EventHandler ForcedAdTime;
        event EventHandler ExitFromMatch3;

        bool LevelStarted { get; }

        bool IsWonPhaseStarted { get; }

        /// <summary>
        /// The turns left, or the seconds left on a level played against time.
        /// </summary>
        int CountTurns { get; }

        void SetBoosts(CurrencyPack boosts);

        void DoubleClick(int index);

        void UseShovel(int index);
        void CollectItems(ItemType item, int count);

        void AddTurns(int count);

        void Finish(GameResultType result);

        /// <summary>
        /// The player leaves the match-3 screen (ExitFromMatch3).
        /// </summary>
        void Exit();
    }
}
