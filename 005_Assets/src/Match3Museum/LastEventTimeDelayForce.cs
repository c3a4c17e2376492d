/*
 * Measures the seconds since the latest start or stop time among the matching celebrations'
 * timers, but passes only once such a time exists; the delay is then judged by the base class's
 * PassedWith. Calculate runs from the constructor and on each day change or celebration state
 * change, and recomputes the event time. While the delay is at or below the threshold, it keeps
 * one coroutine waiting to report a change once the threshold is exceeded. Changes are reported
 * only from that coroutine, never directly from Calculate.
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
    public class LastEventTimeDelayForce : CheckBase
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
        /// <summary>
        /// True only while at least one matching timer has a time of the selected kind; each
        /// Calculate run sets it.
        /// </summary>
        private bool _isInitialized;

        public LastEventTimeDelayForce(IServerTimeLoader timeLoader, IImprovedCelebrationsManager celebrationsManager,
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
        /// Cancelling the previous waiter keeps a single polling coroutine, so each state change
        /// restarts the wait instead of adding another.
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

            // Any event time type other than StartTime reads stop times. The most recent matching
            // time is kept: stops two hours and ten minutes ago give ten minutes ago.
            if (_eventTimeType == EventTimeTypes.StartTime)
            {
                if (celebrations.Any(c => GetCelebrationTimer(c).StartTime != null))
                {
                    _eventTime = celebrations.Where(c => GetCelebrationTimer(c).StartTime != null)
                        .Max(c => (DateTime) GetCelebrationTimer(c).StartTime);
                    _isInitialized = true;
                }
                else
                {
                    // MinValue drives the delay to int.MaxValue, which skips the waiter, and the
                    // false flag keeps Passed false in that case.
                    _eventTime = DateTime.MinValue;
                    _isInitialized = false;
                }
            }
            else
            {
                if (celebrations.Any(c => GetCelebrationTimer(c).StopTime != null))
                {
                _eventTime = celebrations.Where(c => GetCelebrationTimer(c).StopTime != null)
                    .Max(c => (DateTime) GetCelebrationTimer(c).StopTime);
                _isInitialized = true;
                }
                else
                {
                    _eventTime = DateTime.MinValue;
                    _isInitialized = false;
                }
            }

            // When the delay is already past the threshold, nothing is reported here; Passed still
            // reflects the new state when it is next read.
            if (CurrentDelay <= _checkData.IntValue)
            {
                _currentCoroutine = _coroutine.StartCoroutine(WaitForDelay(_checkData.IntValue));
            }
        }

        /// <summary>
        /// Reads the delay each time the coroutine resumes and reports a single change once it
        /// exceeds the target; with a target of 600 that happens when the delay reads 601.
        /// </summary>
        private IEnumerator WaitForDelay(float targetDelay)
        {
            while (targetDelay >= CurrentDelay)
            {
                yield return null;
            }

            OnChanged();
        }

        /// <summary>
        /// Whole seconds since the event time by the server clock, truncated and clamped to int; an
        /// event time of MinValue yields int.MaxValue.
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
            return _isInitialized && PassedWith(CurrentDelay);
        }

        public override void Subscribe()
        {
            _timeLoader.DayOfWeekChanged += HandleChanged;
            
            // Only celebrations present at subscription time are watched, and any state change of
            // them triggers a full recalculation.
            foreach (IImprovedCelebration celebration in _celebrationsManager.Celebrations)
            {
                celebration.StateChanged += HandleChanged;
            }
        }

        public override void Unsubscribe()
        {
            _timeLoader.DayOfWeekChanged -= HandleChanged;
            
            foreach (IImprovedCelebration celebration in _celebrationsManager.Celebrations)
            {
                celebration.StateChanged -= HandleChanged;
            }
        }

        private void HandleChanged(object sender, EventArgs e)
        {
            Calculate();
        }
    }
}
