/*
 * Plays random idle animations on an entity while its flowchart is in the resting state. After
 * StartGenerateActions subscribes to the flowchart's launch and resting-state events, it picks a
 * random info entry whose UniqueId matches IdleUniqueId and starts a timer for that entry's
 * Period. When the timer elapses, it plays one of that entry's animations, removes the timer and
 * schedules the next one. Leaving the resting state, changing the id or calling Stop drops the
 * pending timer.
 */
using System.Collections.Generic;
using System.Linq;
using Fungus;
using UnityEngine;

namespace Common {

    public class IdleActionsController : IIdleActionsController {

        private readonly IEntityController _entityController;
        private readonly ITimersManager _timersManager;
        private readonly IFlowchart _flowchart;

        /// <summary>
        /// Keyed by position in the constructor's list, so keys run from 0 to Count-1 and entries
        /// that share a UniqueId stay distinct.
        /// </summary>
        private readonly Dictionary<int, IdleAnimationsInfo> _idleAnimationsInfo = new Dictionary<int, IdleAnimationsInfo>();

        private Timer _currentTimer;
        private string _idleUniqueId;
        /// <summary>
        /// -1 means nothing is scheduled; otherwise it is the key of the entry that the pending
        /// timer will play.
        /// </summary>
        private int _nextIdleAnimationKey = -1;

        public IdleActionsController(List<IdleAnimationsInfo> idleAnimationsInfo, IEntityController entityController, ITimersManager timersManager,
                IFlowchart flowchart) {
            _entityController = entityController;
            _timersManager = timersManager;
            _flowchart = flowchart;

            for (var i = 0; i < idleAnimationsInfo.Count; i++) {
                _idleAnimationsInfo.Add(i, idleAnimationsInfo[i]);
            }
        }

        public string IdleUniqueId {
            get { return _idleUniqueId; }
            // The pending timer is dropped first so the old id never fires; a new one is scheduled
            // only while resting, and a null or empty id schedules nothing.
            set {
                _idleUniqueId = value;

                ClearNextAnimationInfo();
                if (_flowchart.IsInRestingState()) {
                    CreateNextAnimation();
                }
            }
        }

        public void StartGenerateActions() {
            // Repeated calls add the handlers again, so each event would then invoke them more
            // than once.
            _flowchart.FlowLaunched += DoWhenFlowchartLaunched;
            _flowchart.RestingStateChanged += DoWhenRestingStateChanged;

            if (_flowchart.IsInRestingState()) {
                CreateNextAnimation();
            }
        }

        public void Stop() {
            _flowchart.FlowLaunched -= DoWhenFlowchartLaunched;
            _flowchart.RestingStateChanged -= DoWhenRestingStateChanged;

            ClearNextAnimationInfo();
        }

        private void DoWhenFlowchartLaunched(object sender, System.EventArgs e) {
            HandleFlowchartRestingState(_flowchart.IsInRestingState());
        }

        private void DoWhenRestingStateChanged(object sender, EventArgsGeneric<bool> e) {
            HandleFlowchartRestingState(e.SomeObject);
        }


        private void HandleFlowchartRestingState(bool state) {
            if (state) {
                CreateNextAnimation();
            } else {
                ClearNextAnimationInfo();
            }
        }

        private void CreateTimer(float duration) {
            // Registered under the IdleAnimation type and this entity's ID, the same pair
            // RemoveTimer uses to unregister it.
            _currentTimer = new Timer(duration, TimerType.IdleAnimation, _entityController.ID) {
                AutoReset = false
            };

            _currentTimer.Elapsed += DoWhenTimerElapsed;
            _timersManager.AddTimer(_currentTimer);
        }

        private void RemoveTimer() {
            // Nothing is pending, for example before the first schedule or after a clear.
            if (_currentTimer == null) {
                return;
            }

            _currentTimer.Stop();
            _currentTimer.Elapsed -= DoWhenTimerElapsed;
            _timersManager.RemoveTimer(new ComplexKey<TimerType>(TimerType.IdleAnimation, _entityController.ID));
            _currentTimer = null;
        }

        private void DoWhenTimerElapsed(object sender, EventArgsGeneric<float> e) {
            ShowRandomAnimation();

            // Clearing before creating removes the finished timer from the manager, so the new one
            // does not sit beside it.
            ClearNextAnimationInfo();
            CreateNextAnimation();
        }

        private void CreateNextAnimation() {
            if (string.IsNullOrEmpty(_idleUniqueId)) {
                return;
            }

            // Example: if keys 0 and 2 match the id, Random.Range(0, 2) returns 0 or 1 because the
            // integer upper bound is exclusive, which picks key 0 or 2.
            var variants = _idleAnimationsInfo.Where(p => p.Value.UniqueId == _idleUniqueId).ToArray();
            if (variants.Length == 0) {
                return;
            }

            var nextInfoIndex = variants[Random.Range(0, variants.Length)].Key;
            _nextIdleAnimationKey = nextInfoIndex;

            CreateTimer(_idleAnimationsInfo[_nextIdleAnimationKey].Period);
            _currentTimer.Start();
        }

        private void ClearNextAnimationInfo() {
            RemoveTimer();

            _nextIdleAnimationKey = -1;
        }

        private void ShowRandomAnimation() {
            // Relies on the key set at scheduling time; the timer handler calls this before
            // clearing it to -1.
            var info = _idleAnimationsInfo[_nextIdleAnimationKey];
            var animationId = info.AnimationsIds[Random.Range(0, info.AnimationsIds.Length)];
            _entityController.SetAnimation(animationId, true);
        }

    }
}
