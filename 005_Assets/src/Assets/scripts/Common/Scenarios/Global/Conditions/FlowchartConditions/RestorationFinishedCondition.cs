/*
 * Tracks whether the restoration found by a tag has reached its counter target. The restoration is
 * resolved once at construction. Each change of its counter re-reads IsTargetReached into
 * CanExecute.
 */
using Assets.scripts.Common.RestorableInteractives;
using Common;
using Common.RestorableInteractives;

namespace Assets.scripts.Common.Scenarios.Global.Conditions.FlowchartConditions
{
    public class RestorationFinishedCondition : ScenarioCondition
    {
        private readonly InteractiveRestoration _interactiveRestoration;

        public RestorationFinishedCondition(IRestorationsAggregator restorationsAggregator, Tag tag)
        {
            // The tag is looked up once, so the restoration must be findable when this condition
            // is constructed. Later listening uses this same instance.
            _interactiveRestoration = restorationsAggregator.GetRestorationByTag(tag);
        }

        public override void StartListen()
        {
            _interactiveRestoration.Counter.Changed += HandleCounterChanged;
            base.StartListen();
        }

        public override void StopListen()
        {
            base.StopListen();
            _interactiveRestoration.Counter.Changed -= HandleCounterChanged;
        }

        /// <summary>
        /// The new counter value in the payload is ignored; the target check below reads the
        /// counter directly.
        /// </summary>
        private void HandleCounterChanged(object sender, EventArgsGeneric<int> e)
        {
            CheckExecuteStatus();
        }

        protected override void CheckExecuteStatus()
        {
            CanExecute = _interactiveRestoration.Counter.IsTargetReached;
        }
    }
}
