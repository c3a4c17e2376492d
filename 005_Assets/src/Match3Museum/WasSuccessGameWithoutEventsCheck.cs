/*
 * Latches a flag when a level changes while no celebration at all is active, checked on each
 * BeforeLevelChanged.
 */
using System;
using System.Linq;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts.Common.States;

namespace Match3Museum {
    public class WasSuccessGameWithoutEventsCheck : CheckFlag {
        private readonly IImprovedCelebrationsManager _celebrationsManager;
        private readonly IPlayerProgress _playerProgress;

        public WasSuccessGameWithoutEventsCheck(IImprovedCelebrationsManager celebrationsManager, IPlayerProgress playerProgress, CheckData checkData) : base(checkData) {
            _celebrationsManager = celebrationsManager;
            _playerProgress = playerProgress;
        }

        private void OnLevelChanged(object sender, EventArgs e) {
            // A count of zero also holds when the manager has no celebrations. Three celebrations
            // that are all inactive set the flag; if even one is active, the flag is left as it
            // was.
            if (_celebrationsManager.Celebrations.Count(c => c.CurrentState.IsActive()) == 0) {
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
