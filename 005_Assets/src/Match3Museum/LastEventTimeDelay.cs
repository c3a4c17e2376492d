/*
 * Measures the seconds since the latest start or stop time among the matching celebrations' timers
 * and passes that delay to the base class's PassedWith. Calculate finds that event time. While the
 * delay is at or below the configured threshold, it runs a coroutine that reports a change at once
 * and again when the threshold is crossed; past the threshold it reports a change directly.
 * Calculate runs from the constructor and on every day change, timer start or timer stop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.States;
using UnityEngine;

namespace Match3Museum
{
    public class LastEventTimeDelay : CheckBase
    {
        private DateTime _eventTime;
        private Coroutine _currentCoroutine;
        private CheckData _checkData;
        private readonly EventTimeTypes _eventTimeType;
        private readonly IServerTimeLoader _timeLoader;
        private readonly IImprovedCelebrationsManager _celebrationsManager;
        private readonly IComplexTimersStorage _timersStorage;
        private readonly ICelebrationTagManager _tagManager;
        private readonly CelebrationType _celebrationType;
        private readonly Common.ICoroutine _coroutine;

        public LastEventTimeDelay(IServerTimeLoader timeLoader, IImprovedCelebrationsManager celebrationsManager,
            IComplexTimersStorage timersStorage, ICelebrationTagManager tagManager, CelebrationType celebrationType, CheckData checkData, Common.ICoroutine coroutine, EventTimeTypes eventTimeType) : base(checkData)
        {
            _celebrationsManager = celebrationsManager;
            _timersStorage = timersStorage;
            _tagManager = tagManager;
            _timeLoader = timeLoader;
            _celebrationType = celebrationType;
            _coroutine = coroutine;
            _eventTimeType = eventTimeType;
            _checkData = checkData;
            Calculate();
        }

        private IComplexTimer GetCelebrationTimer(IImprovedCelebration celebration)
        {
            return _timersStorage.GetTimer(_tagManager.GetTag(celebration.CelebrationTypeInfo, Match3.TagNames.Timer));
        }

        /// <summary>
        /// Stopping the running waiter first leaves only one polling coroutine per check, so
        /// repeated timer events do not stack waiters.
        /// </summary>
        private void Calculate()
        {
            if (_currentCoroutine != null)
            {
                _coroutine.StopCoroutine(_currentCoroutine);
                _currentCoroutine = null;
            }

            List<IImprovedCelebration> celebrations = _celebrationsManager.Celebrations
                .Where(c => _celebrationType == CelebrationType.Unknown || c.Type == _celebrationType).ToList();

            // Any event time type other than StartTime uses stop times. The most recent time wins:
            // start times ten and five minutes ago give an event time of five minutes ago. If no
            // matching timer has a time, MinValue makes the delay clamp to int.MaxValue.
            if (_eventTimeType == EventTimeTypes.StartTime)
            {
                if (celebrations.Any(c => GetCelebrationTimer(c).StartTime != null))
                {
                    _eventTime = celebrations.Where(c => GetCelebrationTimer(c).StartTime != null)
                        .Max(c => (DateTime) GetCelebrationTimer(c).StartTime);
                }
                else
                {
                    _eventTime = DateTime.MinValue;
                }
            }
            else
            {
                if (celebrations.Any(c => GetCelebrationTimer(c).StopTime != null))
                {
                _eventTime = celebrations.Where(c => GetCelebrationTimer(c).StopTime != null)
                    .Max(c => (DateTime) GetCelebrationTimer(c).StopTime);
                }
                else
                {
                    _eventTime = DateTime.MinValue;
                }
            }

            // Example: with a threshold of 3600 and an event 1000 seconds ago the delay is 1000,
            // so a waiter starts. An event 4000 seconds ago skips the waiter and reports the
            // change now.
            if (CurrentDelay <= _checkData.IntValue)
            {
                _currentCoroutine = _coroutine.StartCoroutine(WaitForDelay(_checkData.IntValue));
            }
            else
            {
                OnChanged();
            }
        }

        /// <summary>
        /// Reports a change on start, then reads the delay again each time the coroutine resumes
        /// until it exceeds the target. With a target of 3600, the second report comes once the
        /// delay reads 3601.
        /// </summary>
        private IEnumerator WaitForDelay(float targetDelay)
        {
            OnChanged();
            while (targetDelay >= CurrentDelay)
            {
                yield return null;
            }

            OnChanged();
        }

        /// <summary>
        /// Whole seconds from the event time to the server's current time, truncated toward zero
        /// and clamped to the int range. An event time in the future gives a negative value.
        /// </summary>
        int CurrentDelay
        {
            get
            {
                long result;
                result = (long)(_timeLoader.CurrentTime - _eventTime).TotalSeconds;
                if (result > int.MaxValue)
                {
                    result = int.MaxValue;
                } 
                if (result < int.MinValue)
                {
                    result = int.MinValue;
                }
                return (int)result;
            }
        }

        public override bool Passed()
        {
            return PassedWith(CurrentDelay);
        }

        public override void Subscribe()
        {
            _timeLoader.DayOfWeekChanged += HandleChanged;
            
            // Only celebrations present at subscription time are hooked. The timers come from the
            // manager's own lookup, not the tag-based lookup Calculate uses.
            foreach (IImprovedCelebration celebration in _celebrationsManager.Celebrations)
            {
                _celebrationsManager.GetCelebrationTimer(celebration).Started += HandleChanged;
                _celebrationsManager.GetCelebrationTimer(celebration).Stopped += HandleChanged;
            }
        }

        public override void Unsubscribe()
        {
            _timeLoader.DayOfWeekChanged -= HandleChanged;
            
            foreach (IImprovedCelebration celebration in _celebrationsManager.Celebrations)
            {
                _celebrationsManager.GetCelebrationTimer(celebration).Started -= HandleChanged;
                _celebrationsManager.GetCelebrationTimer(celebration).Stopped -= HandleChanged;
            }
        }

        private void HandleChanged(object sender, EventArgs e)
        {
            Calculate();
        }
    }
}
