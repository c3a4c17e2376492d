/*
 * Latches a flag once any celebration whose timer had already been started reaches the Dispose
 * state. Subscribe hooks StateChanged on each celebration the manager holds at that moment, and
 * each state change looks up that celebration's timer through its Timer tag. The flag is never
 * cleared, so Passed stays true afterwards.
 */
using System;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts.Common.States;

namespace Match3Museum
{
    public class AnyEventFinishedCheck : CheckBase
    {
        private readonly IImprovedCelebrationsManager _celebrationsManager;
        private readonly ICelebrationTagManager _celebrationTagManager;
        private readonly IComplexTimersStorage _complexTimersStorage;
        private bool _passed;

        public AnyEventFinishedCheck(IImprovedCelebrationsManager celebrationsManager,
            ICelebrationTagManager celebrationTagManager, IComplexTimersStorage complexTimersStorage,
            CheckData checkData) : base(checkData)
        {
            _celebrationsManager = celebrationsManager;
            _celebrationTagManager = celebrationTagManager;
            _complexTimersStorage = complexTimersStorage;
        }
        
        /// <summary>
        /// Called for every state change of every subscribed celebration, with the sender taken as
        /// the celebration itself. Both conditions must hold, so a celebration disposed before its
        /// timer ever started does not pass.
        /// </summary>
        private void HandleChanged(object sender, EventArgs e)
        {
            IImprovedCelebration celebration = sender as IImprovedCelebration;
            Common.Tag tag = _celebrationTagManager.GetTag(celebration.CelebrationTypeInfo, Match3.TagNames.Timer);
            IComplexTimer celebrationTimer = _complexTimersStorage.GetTimer(tag);
            if (celebrationTimer.WasAlreadyStartedBefore && celebration.CurrentState == CelebrationStates.Dispose)
            {
                _passed = true;
                OnChanged();
            }
        }

        public override bool Passed()
        {
            return _passed;
        }

        public override void Subscribe()
        {
            foreach (IImprovedCelebration celebration in _celebrationsManager.Celebrations)
            {
                celebration.StateChanged += HandleChanged;
            }
        }

        public override void Unsubscribe()
        {
            foreach (IImprovedCelebration celebration in _celebrationsManager.Celebrations)
            {
                celebration.StateChanged -= HandleChanged;
            }
        }
    }
}
