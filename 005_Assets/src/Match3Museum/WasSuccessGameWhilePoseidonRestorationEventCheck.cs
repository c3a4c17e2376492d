/*
 * Subscribe hooks OnLevelChanged to the player progress event raised before each level change, and
 * Unsubscribe detaches it, so the flag can only move between those calls. On each change the
 * handler looks for a Restoration celebration matching the interactive object and sets the flag
 * and raises OnChanged if it is active; a repeat match raises OnChanged again.
 */
using System;
using System.Linq;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts.Common.States;

namespace Match3Museum {
    /// <summary>
    /// The flag becomes true for good when a level changes while the restoration event of the given
    /// object is active.
    /// </summary>
    public class WasSuccessGameWhilePoseidonRestorationEventCheck : CheckFlag {
        private readonly IImprovedCelebrationsManager _celebrationsManager;
        private readonly IPlayerProgress _playerProgress;
        private readonly InteractiveObjectsNames _interactiveName;

        public WasSuccessGameWhilePoseidonRestorationEventCheck(IImprovedCelebrationsManager celebrationsManager, IPlayerProgress playerProgress,
            CheckData checkData, InteractiveObjectsNames interactiveName) : base(checkData) {
            _celebrationsManager = celebrationsManager;
            _playerProgress = playerProgress;
            _interactiveName = interactiveName;
        }

        private void OnLevelChanged(object sender, EventArgs e) {
            // The match compares SubType with the enum member's ToString name, so the two
            // spellings must agree exactly. FirstOrDefault takes the first match and gives null
            // when none exists.
            IImprovedCelebration restoration = _celebrationsManager.Celebrations
                .FirstOrDefault(c => c.Type == CelebrationType.Restoration && c.SubType == _interactiveName.ToString());
            // A missing or inactive restoration leaves the flag as it was; nothing here sets it
            // back to false.
            if (restoration != null && restoration.CurrentState.IsActive()) {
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
