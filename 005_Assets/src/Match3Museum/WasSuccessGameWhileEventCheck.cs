/*
 * Sets a latched flag when a level changes while the celebration of the given type is active. On
 * each BeforeLevelChanged the first celebration of that type is looked up again, so a celebration
 * added later is still found. Once set, _flag stays true here and OnChanged is called.
 */
using System;
using System.Linq;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts.Common.States;

namespace Match3Museum {
    public class WasSuccessGameWhileEventCheck : CheckFlag {
        private readonly CelebrationType _celebrationType;
        private readonly IImprovedCelebrationsManager _celebrationsManager;
        private readonly IPlayerProgress _playerProgress;
        
        public WasSuccessGameWhileEventCheck(IImprovedCelebrationsManager celebrationsManager, IPlayerProgress playerProgress,
            CheckData checkData, CelebrationType celebrationType) : base(checkData) {
            _celebrationsManager = celebrationsManager;
            _playerProgress = playerProgress;
            _celebrationType = celebrationType;
        }

        private void OnLevelChanged(object sender, EventArgs e) {
            IImprovedCelebration star = _celebrationsManager.Celebrations.FirstOrDefault(c => c.Type == _celebrationType);
            // A missing or inactive celebration leaves the flag as it was rather than clearing it.
            if (star != null && star.CurrentState.IsActive()) {
                _flag = true;
                OnChanged();
            }
        }
        
        public override void Subscribe() {
            _playerProgress.BeforeLevelChanged += OnLevelChanged;
        }

        public override void Unsubscribe() {
            _playerProgress.BeforeLevelChanged -= OnLevelChanged;
        }
    }
}
