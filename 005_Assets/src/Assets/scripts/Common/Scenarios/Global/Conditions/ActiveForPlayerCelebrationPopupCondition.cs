/*
 * Keeps CanExecute true only while the manager holds a celebration of the given type and subtype
 * whose current state reports active. StartListen hooks the manager's change event, then the base
 * class runs the first check. Each check looks the celebration up again and moves a StateChanged
 * handler onto whatever it finds, so that celebration's own state changes update the flag without
 * another lookup. StopListen releases both handlers.
 */
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts.Common.States;
using Common;

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public class ActiveForPlayerCelebrationPopupCondition : ScenarioCondition
    {
        private CelebrationType _celebrationType;
        private readonly IImprovedCelebrationsManager _improvedCelebrationsManager;
        /// <summary>
        /// Celebration whose StateChanged is currently hooked, or null when none is tracked; at
        /// most one is held at a time.
        /// </summary>
        private IImprovedCelebration _currentCelebration;
        private string _celebrationSubType;

        public ActiveForPlayerCelebrationPopupCondition(CelebrationType celebrationType, string celebrationSubType, IImprovedCelebrationsManager improvedCelebrationsManager)
        {
            _celebrationType = celebrationType;
            _improvedCelebrationsManager = improvedCelebrationsManager;
            _celebrationSubType = celebrationSubType;
        }

        /// <summary>
        /// The subscription is made before base.StartListen runs the first check, so both the
        /// initial state and later changes go through CheckExecuteStatus.
        /// </summary>
        public override void  StartListen()
        {
            _improvedCelebrationsManager.ActiveCelebrationsChanged += HandleActiveCelebrationChanged;
            base.StartListen();
        }

        public override void StopListen()
        {
            base.StopListen();
            DisposeCurrentCelebration();
            _improvedCelebrationsManager.ActiveCelebrationsChanged -= HandleActiveCelebrationChanged;
        }

        protected override void CheckExecuteStatus()
        {
            // The lookup runs on every call, so if the manager replaces the celebration, the
            // handler moves to the new instance.
            IImprovedCelebration popupImprovedCelebration = _improvedCelebrationsManager.GetCelebration<IImprovedCelebration>(_celebrationType, _celebrationSubType);
            if (popupImprovedCelebration != null)
            {
                CheckCelebrationForPlayerStatus(popupImprovedCelebration);
            }
            else
            {
                // With no matching celebration, the old handler is dropped and the flag goes
                // false; ExecuteFlagChanged is raised only if it had been true.
                DisposeCurrentCelebration();
                CanExecute = false;
            }
        }

        private void HandleActiveCelebrationChanged(object sender, System.EventArgs e)
        {
            CheckExecuteStatus();
        }

        /// <summary>
        /// Does nothing when no celebration is tracked, so it is harmless to call repeatedly.
        /// </summary>
        private void DisposeCurrentCelebration()
        {
            if (_currentCelebration != null)
            {
                _currentCelebration.StateChanged -= HandleActiveForPlayerStatusChanged;                                                
                _currentCelebration = null;
            }
        }

        private void CheckCelebrationForPlayerStatus(IImprovedCelebration celebration)
        {
            // Unhooks the previous celebration first, so repeated checks, even on the same
            // instance, never leave a handler attached twice.
            DisposeCurrentCelebration();

            _currentCelebration = celebration;

            _currentCelebration.StateChanged += HandleActiveForPlayerStatusChanged;
            CanExecute = _currentCelebration.CurrentState.IsActive();
        }

        private void HandleActiveForPlayerStatusChanged(object sender, EventArgsGeneric<CelebrationStates> e)
        {
            if (_currentCelebration == null)
            {
                return;
            }
            // The state is read from the tracked celebration rather than from the event arguments.
            CanExecute = _currentCelebration.CurrentState.IsActive();
        }
    }
}
