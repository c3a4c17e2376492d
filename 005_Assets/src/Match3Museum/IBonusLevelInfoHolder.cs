using System;

namespace Match3Museum
{
    /// <summary>
    /// The level of an event's bonus chain, while the event offers one.
    /// </summary>
    public interface IBonusLevelInfoHolder
    {
        event EventHandler Changed;

        bool IsActive { get; }

        LevelChainType LevelChainType { get; }

        string LevelName { get; }

        int LevelNumber { get; }

        bool IsLevelNumberVisible { get; }

        event EventHandler<Common.EventArgsGeneric<bool>> StateChanged;

        void Init();

        void Activate(int time, int? level = null);

        void StartTimer();

        void Complete();

        void Deactivate();

        void Reset();
    }
}
