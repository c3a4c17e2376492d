/*
 * Progress counter toward a settable target: Increase advances it, Changed carries an int,
 * Completed is a separate event, and Reset clears progress.
 */
using System;
using Common;

namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{
    public interface IRestorationCounter
    {
        event EventHandler<EventArgsGeneric<int>> Changed;
        event EventHandler Completed;

        void Reset();
        void Increase();
        
        void SetTarget(int target);

        bool IsTargetReached { get; }
        int Target { get; }
        int CurrentProgress { get; }
    }
}
