/*
 * Passes against whether the first celebration of the given type is active right now, and reports
 * through OnChanged each time that celebration's state changes. The celebration is looked up once
 * in the constructor, so Subscribe and Unsubscribe work on that same instance.
 */
using System;
using System.Linq;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts.Common.States;
using UnityEngine;

namespace Match3Museum {
    public class IsEventActiveCheck : IsEventCheck {
        private readonly IImprovedCelebration _celebration;

        public IsEventActiveCheck(IImprovedCelebrationsManager celebrationsManager, CheckData checkData, CelebrationType celebrationType) 
            : base(celebrationsManager, checkData) {
            
            // Only the first celebration of the type is used. If none exists the field stays null,
            // Passed always returns false and no event is hooked.
            _celebration = celebrationsManager.Celebrations.FirstOrDefault(c => c.Type == celebrationType);
        }

        public override bool Passed() {
            return _celebration != null && _inited && PassedWith(_celebration.CurrentState.IsActive());
        }

        public override void Subscribe() {
            base.Subscribe();
            
            if (_celebration == null) return;
            _celebration.StateChanged += OnActiveForPlayerStatusChanged;
        }

        public override void Unsubscribe() {
            base.Unsubscribe();
            
            if (_celebration == null) return;
            _celebration.StateChanged -= OnActiveForPlayerStatusChanged;
        }
        
        private void OnActiveForPlayerStatusChanged(object sender, EventArgs e) {
            OnChanged();
        }
    }
}
