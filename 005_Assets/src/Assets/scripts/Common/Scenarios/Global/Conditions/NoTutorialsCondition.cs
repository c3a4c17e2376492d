/*
 * Keeps CanExecute true only while the tutorial manager reports no active commands. It recomputes
 * the value when listening starts, on each CommandAdded and CommandsDone event, and whenever
 * CheckExecuteStatus is called.
 */
using System;
using Common;
using Match3Museum;

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public class NoTutorialsCondition : ScenarioCondition 
    {
        private readonly ITutorialManager _tutorialManager;
        private readonly ICoroutine _coroutine;

        public NoTutorialsCondition(ITutorialManager tutorialManager, ICoroutine coroutine)
        {
            _tutorialManager = tutorialManager;
            _coroutine = coroutine;
        }

        public override void StartListen()
        {
            base.StartListen();
            // Set before subscribing so the condition is correct even if no tutorial event fires
            // later.
            CanExecute = !_tutorialManager.AnyCommandsActive;

            _tutorialManager.CommandAdded += HandleBeforeStep;
            _tutorialManager.CommandsDone += HandleStepDone;
        }

        protected override void CheckExecuteStatus()
        {
            CanExecute = !_tutorialManager.AnyCommandsActive;
        }

        private void HandleStepDone(object sender, EventArgs e)
        {
            CanExecute = !_tutorialManager.AnyCommandsActive;
        }

        private void HandleBeforeStep(object sender, EventArgs e)
        {
            CanExecute = !_tutorialManager.AnyCommandsActive;
        }

        public override void StopListen()
        {
            base.StopListen();
            // Detaching both handlers pairs with StartListen; without it, tutorial events would
            // keep changing CanExecute after listening stops.
            _tutorialManager.CommandAdded -= HandleBeforeStep;
            _tutorialManager.CommandsDone -= HandleStepDone;
        }
    }

}
