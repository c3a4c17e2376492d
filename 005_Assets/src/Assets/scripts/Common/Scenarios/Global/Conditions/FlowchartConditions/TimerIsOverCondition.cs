/*
 * Reports whether the complex timer stored under a tag has stopped. The timer is fetched from
 * storage on each StartListen. Both its Started and Stopped events re-evaluate whether it has a
 * stop time.
 */
using Assets.External.Match3.scripts._api.Celebrations;
using Common;
using System;

namespace Assets.scripts.Common.Scenarios.Global.Conditions.FlowchartConditions
{
    public class TimerIsOverCondition : ScenarioCondition
    {
        private readonly IComplexTimersStorage _context;
        private readonly Tag _key;
        private IComplexTimer _complexTimer;

        public TimerIsOverCondition(IComplexTimersStorage context, Tag key)
        {
            _context = context;
            _key = key;
        }

        public override void StartListen()
        {
            // The timer is fetched on each start, not in the constructor. StopListen detaches from
            // whichever instance the last start stored.
            _complexTimer = _context.GetTimer(_key);
            _complexTimer.Stopped += HandleVariableChanged;
            _complexTimer.Started += HandleVariableChanged;
            base.StartListen();
        }

        private void HandleVariableChanged(object sender, EventArgs e)
        {
            CheckExecuteStatus();
        }

        public override void StopListen()
        {
            base.StopListen();

            _complexTimer.Started -= HandleVariableChanged;
            _complexTimer.Stopped -= HandleVariableChanged;
        }

        protected override void CheckExecuteStatus()
        {
            CanExecute = EvaluateCondition();
        }

        private bool EvaluateCondition()
        {
            // The null check returns false if status is evaluated before any StartListen. A timer
            // counts as over once StopTime holds a value.
            return _complexTimer != null && _complexTimer.StopTime.HasValue;
        }
    }
}
