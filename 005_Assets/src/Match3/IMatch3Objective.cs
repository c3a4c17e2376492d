using System;

namespace Match3
{
    /// <summary>
    /// One goal of a match-3 level: Amount counts down from TotalAmount to zero, when it is done.
    /// </summary>
    public interface IMatch3Objective
    {
        event EventHandler Changed;
        event EventHandler ObjectiveDone;

        ItemType ItemType { get; }

        int TotalAmount { get; }

        int Amount { get; }

        int AmountCollected { get; }

        bool IsDone { get; }

        TypeObjective TypeObjective { get; }

        void Run();

        void Stop();
    }
}
