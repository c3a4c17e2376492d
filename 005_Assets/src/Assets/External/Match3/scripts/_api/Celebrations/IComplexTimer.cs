/*
 * Contract for a tagged countdown timer that can be serialized to a repository: Start takes a
 * duration in float, Tick advances it, and Stopped reports a ComplexTimerCompletionReasons value.
 */
using System;
using Assets.scripts.Common;
using Common;

namespace Assets.External.Match3.scripts._api.Celebrations
{
    public interface IComplexTimer : ISerializableToRepository
    {
        event EventHandler Started;
        event EventHandler<EventArgsGeneric<ComplexTimerCompletionReasons>> Stopped;

        Tag Tag { get; }

        float Duration { get; }
        float TimeLeft { get; }

        ComplexTimerCompletionReasons CompletionReason { get; }

        DateTime? StartTime { get; }
        DateTime? StopTime { get; }

        bool WasAlreadyStartedBefore { get; }
        bool WasAlreadyStoppedBefore { get; }

        DateTime EventStoppedTime { get; }

        void Reset();

        void Start(float duration);
        void Stop();

        void Tick();

        /// <summary>
        /// Both times are nullable, like StartTime and StopTime, so a timer that has no start or
        /// stop time can still be restored.
        /// </summary>
        void Restore(DateTime? startTime, DateTime? stopTime);
    }
}
