/*
 * Passes against whether one restoration celebration, matched by the interactive object's name, is
 * active. The celebration is resolved once in the constructor. While subscribed, every change to
 * its state is forwarded to OnChanged.
 */
using System;
using System.Linq;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts.Common.States;
using UnityEngine;

namespace Match3Museum {
    public class IsRestorationEventActiveCheck : IsEventCheck {
        private readonly IImprovedCelebration _restorationCelebration;

        public IsRestorationEventActiveCheck(IImprovedCelebrationsManager celebrationsManager, CheckData checkData, InteractiveObjectsNames interactiveName) 
            : base(celebrationsManager, checkData) {
            
            // SubType is compared with the enum value's name from ToString, so it must equal that
            // name exactly for a match.
            _restorationCelebration = celebrationsManager.Celebrations
                .FirstOrDefault(c => c.Type == CelebrationType.Restoration && c.SubType == interactiveName.ToString());
        }

        public override bool Passed() {
            // Returns false until the base marks the check as inited, and always returns false
            // when no matching restoration celebration was found.
            return _restorationCelebration != null && _inited && PassedWith(_restorationCelebration.CurrentState.IsActive());
        }

        public override void Subscribe() {
            base.Subscribe();
            
            if (_restorationCelebration == null) return;
            _restorationCelebration.StateChanged += OnActiveForPlayerStatusChanged;
        }

        public override void Unsubscribe() {
            base.Unsubscribe();
            
            if (_restorationCelebration == null) return;
            _restorationCelebration.StateChanged -= OnActiveForPlayerStatusChanged;
        }
        
        private void OnActiveForPlayerStatusChanged(object sender, EventArgs e) {
            OnChanged();
        }
    }
}
