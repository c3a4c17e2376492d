/*
 * Measures the seconds of server time since the latest EventStoppedTime across all celebrations,
 * and passes when PassedWith accepts that number. CheckCondition recomputes the latest stop time
 * and raises OnChanged. While the threshold in the check data is not yet reached, it runs a
 * coroutine that raises OnChanged once more after the elapsed time passes the threshold.
 * CheckCondition runs from the constructor, on every server-time update and on every celebration
 * state change.
 */
using System;
using System.Collections;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts.Common.States;
using Common;
using UnityEngine;

namespace Match3Museum
{
    public class TimeWithoutActiveEventsCheck : CheckBase
    {
        /// <summary>
        /// Set the first time server time is available; until then Passed returns false.
        /// </summary>
        private bool _inited;
        private DateTime _lastEventTime = DateTime.MinValue;
        /// <summary>
        /// Handle of the single pending wait; CheckCondition stops it before recomputing, so waits
        /// never pile up.
        /// </summary>
        private Coroutine _currentCoroutine;

        private readonly ICoroutine _coroutine;
        private readonly IServerTimeLoader _serverTimeLoader;
        private readonly IImprovedCelebrationsManager _improvedCelebrationsManager;

        public TimeWithoutActiveEventsCheck(ICoroutine coroutine, IServerTimeLoader serverTimeLoader, CheckData checkData, IImprovedCelebrationsManager improvedCelebrationsManager) : base(checkData)
        {
            _coroutine = coroutine;
            _serverTimeLoader = serverTimeLoader;
            _improvedCelebrationsManager = improvedCelebrationsManager;
            CheckCondition();
        }

        private void CelebrationOnStateChanged(object sender, EventArgsGeneric<CelebrationStates> e)
        {
            CheckCondition();
        }

        private void HandleServerTimeChanged(object sender, EventArgsGeneric<DateTime> e)
        {
            CheckCondition();
        }
        
        private void CheckCondition()
        {
            if (_currentCoroutine != null)
            {
                _coroutine.StopCoroutine(_currentCoroutine);
                _currentCoroutine = null;
            }
            
            // Before server time is initialized, the stop time is reset and neither OnChanged nor
            // a wait happens; _inited keeps its earlier value.
            if (_serverTimeLoader.IsInitialized == false)
            {
                _lastEventTime = DateTime.MinValue;
                return;
            }

            _inited = true;
            _lastEventTime = DateTime.MinValue;
            // With no celebrations, or none stopped after DateTime.MinValue, the latest stop time
            // stays MinValue and the elapsed time spans from MinValue to now.
            foreach (var item in _improvedCelebrationsManager.Celebrations)
            {
                IComplexTimer celebrationTimer = _improvedCelebrationsManager.GetCelebrationTimer(item);
                if (celebrationTimer.EventStoppedTime > _lastEventTime)
                {
                    _lastEventTime = celebrationTimer.EventStoppedTime;
                }
            }

            OnChanged();

            double time = CheckData.CastToDouble(_data.value);

            // Example: the last event stopped 30 seconds ago and the value is 60, so 30 < 60
            // starts a wait that fires once more than 60 seconds have passed. At 60 or more no
            // wait starts, because the OnChanged above has already reported the state.
            if (TotalSecondsPassed < time)
            {
                _currentCoroutine = _coroutine.StartCoroutine(WaitAndOnChanged());
            }
        }
        

        public override bool Passed()
        {
            return _inited && PassedWith(TotalSecondsPassed);
        }

        public override void Subscribe()
        {
            _serverTimeLoader.ServerTimeUpdated += HandleServerTimeChanged;
            
            foreach (var item in _improvedCelebrationsManager.Celebrations)
            {
                item.StateChanged += CelebrationOnStateChanged;
            }
        }

        public override void Unsubscribe()
        {
            _serverTimeLoader.ServerTimeUpdated -= HandleServerTimeChanged;
            
            foreach (var item in _improvedCelebrationsManager.Celebrations)
            {
                item.StateChanged -= CelebrationOnStateChanged;
            }
        }

        private double TotalSecondsPassed
        {
            get { return (_serverTimeLoader.CurrentTime - _lastEventTime).TotalSeconds; }
        }

        private IEnumerator WaitAndOnChanged()
        {
            double time = CheckData.CastToDouble(_data.value);
            
            // yield return null resumes on the next frame, so the loop checks the server time once
            // per frame until the elapsed seconds exceed the threshold.
            while (TotalSecondsPassed <= time)
            {
                yield return null;
            }
            OnChanged();
        }
    }
}
