/*
 * Passes PassedWith the value true when no celebration in the manager is active according to
 * CelebrationStatesUtils.IsActive, and re-evaluates on any celebration's state change.
 */
using System.Linq;
using Assets.scripts.Common.States;
using Common;
using UnityEngine;

namespace Match3Museum
{
    public class NoActiveCelebrationsCheck : CheckBase
    {
        private readonly IImprovedCelebrationsManager _celebrationsManager;

        public NoActiveCelebrationsCheck(IImprovedCelebrationsManager celebrationsManager, CheckData checkData) : base(checkData)
        {
            _celebrationsManager = celebrationsManager;
        }

        public override bool Passed()
        {
            // An empty celebrations collection makes Any false, so the value given to PassedWith
            // is true.
            return PassedWith(!_celebrationsManager.Celebrations.Any(c => CelebrationStatesUtils.IsActive(c.CurrentState)));
        }

        public override void Subscribe()
        {
            // Only the celebrations present at this moment get the handler; Unsubscribe walks the
            // collection as it stands when it runs.
            foreach (var item in _celebrationsManager.Celebrations)
            {
                item.StateChanged += HandleCelebrationStateChanged;
            }
        }

        public override void Unsubscribe()
        {
            foreach (var item in _celebrationsManager.Celebrations)
            {
                item.StateChanged -= HandleCelebrationStateChanged;
            }
        }

        private void HandleCelebrationStateChanged(object sender, EventArgsGeneric<CelebrationStates> e)
        {
            OnChanged();
        }
    }
}
