/*
 * Runs a countdown against server time and saves its start and stop moments through a data
 * repository. Start records the start time once from the server time loader and raises Started.
 * Tick, called repeatedly, recomputes TimeLeft from elapsed server time and ends the timer with
 * TimeIsUp once nothing is left. Stop ends it with Completed instead. Both endings go through
 * StopInternal, which records the stop time and raises Stopped. Serialize and DeSerialize carry
 * tag, duration, completion reason and the optional times; TimeLeft is not stored and is rebuilt
 * by the next Tick.
 */
namespace Assets.External.Match3.scripts._api.Celebrations
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Common;
    using Match3Museum;
    using Assets.scripts.Common;
    using UnityEngine;
    using Zenject;

    public class ComplexTimer : IComplexTimer, ISerializableToRepository
    {
        /// <summary>
        /// Leaves the server time loader unset, so an instance built this way can hold serialized
        /// fields, while Start, Tick and stopping read the loader given by the injected
        /// constructor.
        /// </summary>
        public ComplexTimer()
        {
        }

        [Inject]
        public ComplexTimer(Tag tag, IServerTimeLoader serverTimeLoader)
        {
            Tag = tag;
            _serverTimeLoader = serverTimeLoader;
        }

        public Tag Tag { get; private set; }
        public float Duration { get; private set; }

        public float TimeLeft { get; private set; }

        public ComplexTimerCompletionReasons CompletionReason { get; private set; }

        public DateTime? StartTime { get; private set; }
        public DateTime? StopTime { get; private set; }


        public void Serialize(IDataRepository dic)
        {
            dic.Put("tag", (string) Tag);
            dic.Put("duration", Duration);
            dic.PutEnumAsString("completion_reason", CompletionReason);
            if (StartTime != null)
            {
                // The start time is written only when set; DeSerialize reads a missing key back as
                // null.
                dic.Put("start_time", StartTime.Value);
            }
            if (StopTime != null)
            {
                dic.Put("stop_time", StopTime.Value);
            }
        }

        public bool DeSerialize(IDataRepository dic)
        {
            Tag = new Tag(dic.Get("tag", string.Empty));
            Duration = dic.Get("duration", 0f);
            CompletionReason = dic.GetEnum("completion_reason", ComplexTimerCompletionReasons.Unknown);

            if (dic.HasKey("start_time"))
            {
                // DateTime.MinValue is the fallback that means "no value", so a stored MinValue
                // also comes back as null.
                StartTime = dic.Get("start_time", DateTime.MinValue);

                if (StartTime != null && StartTime == DateTime.MinValue)
                {
                    StartTime = null;
                }
            }
            else
            {
                StartTime = null;
            }

            if (dic.HasKey("stop_time"))
            {
                StopTime = dic.Get("stop_time", DateTime.MinValue);

                if (StopTime != null && StopTime == DateTime.MinValue)
                {
                    StopTime = null;
                }
            }
            else
            {
                StopTime = null;
            }
            
            
            // Always reports success; missing keys fall back to an empty tag, a duration of 0 and
            // Unknown.
            return true;
        }

        public bool WasAlreadyStartedBefore
        {
            get { return StartTime != null; }
        }

        public bool WasAlreadyStoppedBefore
        {
            get { return StopTime != null; }
        }

        public DateTime EventStoppedTime
        {
            // Uses the real stop time if there is one, otherwise the planned end; for example, a
            // start at 12:00:00 with Duration 90 gives 12:01:30. If the timer never started, the
            // count begins from DateTime.MinValue.
            get { return StopTime ?? StartTime.GetValueOrDefault().AddSeconds(Duration); }
        }

        /// <summary>
        /// Returns the timer to its never-started state without raising Started or Stopped.
        /// </summary>
        public void Reset()
        {
            StartTime = null;
            StopTime = null;
            CompletionReason = ComplexTimerCompletionReasons.Unknown;
            TimeLeft = 0;
            Duration = 0;
        }

        public void Start(float duration)
        {
            // An already started timer, including one restored from a save, keeps its start time
            // and raises no event; only the duration changes, which moves the planned end.
            if (StartTime != null)
            {
                Duration = duration;
                return;
            }

            Duration = duration;
            StartTime = _serverTimeLoader.CurrentTime;
            TimeLeft = duration;

            OnStarted();
        }


        public void Stop()
        {
            // A timer that is already stopped stays stopped, so a second Stop raises no second
            // Stopped.
            if (StopTime != null)
            {
                return;
            }

            StopInternal(ComplexTimerCompletionReasons.Completed);
        }

        private void StopInternal(ComplexTimerCompletionReasons reason)
        {
            CompletionReason = reason;
            StopTime = _serverTimeLoader.CurrentTime;

            OnCompleted(new EventArgsGeneric<ComplexTimerCompletionReasons>(reason));
        }

        public void Tick()
        {
            if (!_serverTimeLoader.IsInitialized)
            {
                return;
            }

            // With a zero or negative duration the timer never counts down, so it never ends by
            // TimeIsUp.
            if (Duration <= 0f)
            {
                return;
            }

            if (StartTime == null)
            {
                return;
            }

            if (StopTime != null)
            {
                return;
            }

            // Example: Duration 120 with 150 seconds elapsed gives -30, which is clamped to 0, so
            // the timer stops with TimeIsUp.
            double secondsPassed = (_serverTimeLoader.CurrentTime - StartTime.Value).TotalSeconds;
            TimeLeft = Mathf.Max(Duration - (float) secondsPassed, 0);

            if (TimeLeft <= 0)
            {
                StopInternal(ComplexTimerCompletionReasons.TimeIsUp);
            }
        }

        /// <summary>
        /// Sets both times directly; duration and reason are left as they are and no events are
        /// raised.
        /// </summary>
        public void Restore(DateTime? startTime, DateTime? stopTime)
        {
            StartTime = startTime;
            StopTime = stopTime;
        }


        private readonly IServerTimeLoader _serverTimeLoader;

        public event EventHandler Started;
        public event EventHandler<EventArgsGeneric<ComplexTimerCompletionReasons>> Stopped;

        protected virtual void OnCompleted(EventArgsGeneric<ComplexTimerCompletionReasons> e)
        {
            // Copying the delegate to a local first lets the null check and the call see the same
            // handlers.
            var handler = Stopped;
            handler?.Invoke(this, e);
        }

        protected virtual void OnStarted()
        {
            var handler = Started;
            handler?.Invoke(this, EventArgs.Empty);
        }
    }
}
