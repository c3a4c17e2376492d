/*
 * Passes when any celebration of the configured type, or of any type when that type is Unknown,
 * has a timer that was already stopped before; the boolean result goes to the base class's
 * PassedWith. Subscriptions cover the Started and Stopped events of each celebration timer the
 * manager holds at subscribe time, and each event only reports a change so that Passed is read
 * again.
 */
using System;
using System.Linq;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts.Common.States;

namespace Match3Museum
{
    public class EventFinishedCheck : CheckBase
    {
        private readonly IImprovedCelebrationsManager _celebrationsManager;
        private readonly CelebrationType _celebrationType;

        public EventFinishedCheck(IImprovedCelebrationsManager celebrationsManager, CheckData checkData, CelebrationType celebrationType) : base(checkData)
        {
            _celebrationsManager = celebrationsManager;
            _celebrationType = celebrationType;
        }
        
        private void HandleTimeSet(object sender, EventArgs e)
        {
            OnChanged();
        }

        public override bool Passed()
        {
            // Unknown acts as a wildcard; with no matching celebrations Any yields false.
            return PassedWith(_celebrationsManager.Celebrations.Any(c =>
                (c.Type == _celebrationType || _celebrationType == CelebrationType.Unknown) && _celebrationsManager.GetCelebrationTimer(c).WasAlreadyStoppedBefore));
        }

        public override void Subscribe()
        {
            foreach (IImprovedCelebration celebration in _celebrationsManager.Celebrations)
            {
                // Neither event carries a result; Passed recomputes everything from the timers.
                _celebrationsManager.GetCelebrationTimer(celebration).Started += HandleTimeSet;
                _celebrationsManager.GetCelebrationTimer(celebration).Stopped += HandleTimeSet;
            }
        }

        public override void Unsubscribe()
        {
            foreach (IImprovedCelebration celebration in _celebrationsManager.Celebrations)
            {
                _celebrationsManager.GetCelebrationTimer(celebration).Started -= HandleTimeSet;
                _celebrationsManager.GetCelebrationTimer(celebration).Stopped -= HandleTimeSet;
            }
        }
    }
}
