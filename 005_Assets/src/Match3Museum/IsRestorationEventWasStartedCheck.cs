/*
 * Passes against whether the timer of a restoration celebration was ever started before, not
 * whether the event is active now. The constructor finds the celebration by type and object name,
 * then fetches its timer through the Match3.TagNames.Timer tag on its type info. Celebration state
 * changes are forwarded to OnChanged so the timer flag is read again.
 */
using System;
using System.Linq;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts.Common.States;
using UnityEngine;

namespace Match3Museum {
    public class IsRestorationEventWasStartedCheck : IsEventCheck {
        private readonly IImprovedCelebration _restorationCelebration;
        private readonly IComplexTimer _timer;

        public IsRestorationEventWasStartedCheck(IImprovedCelebrationsManager celebrationsManager, IComplexTimersStorage timersStorage, ICelebrationTagManager tagsManager,
            CheckData checkData, InteractiveObjectsNames interactiveName) : base(celebrationsManager, checkData) {
            _restorationCelebration = celebrationsManager.Celebrations
                .FirstOrDefault(c => c.Type == CelebrationType.Restoration && c.SubType == interactiveName.ToString());
            // With no celebration, or a celebration without a timer tag, _timer stays null and
            // Passed always returns false.
            if (_restorationCelebration == null) return;
            if (!tagsManager.HasTag(_restorationCelebration.CelebrationTypeInfo, Match3.TagNames.Timer)) return;
            
            _timer = timersStorage.GetTimer(tagsManager.GetTag(_restorationCelebration.CelebrationTypeInfo, Match3.TagNames.Timer));
        }

        public override bool Passed() {
            // WasAlreadyStartedBefore is read at call time; the state-change subscription only
            // signals when to read it again.
            return _restorationCelebration != null && _inited && _timer != null && PassedWith(_timer.WasAlreadyStartedBefore);
        }

        public override void Subscribe() {
            base.Subscribe();
            
            if (_restorationCelebration == null) return;
            _restorationCelebration.StateChanged += OnEventStarted;
        }

        public override void Unsubscribe() {
            base.Unsubscribe();
            
            if (_restorationCelebration == null) return;
            _restorationCelebration.StateChanged -= OnEventStarted;
        }
        
        private void OnEventStarted(object sender, EventArgs e) {
            OnChanged();
        }
    }
}
