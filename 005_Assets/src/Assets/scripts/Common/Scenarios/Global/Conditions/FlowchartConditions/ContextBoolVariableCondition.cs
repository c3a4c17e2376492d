/*
 * Compares one boolean context entry, read by key, with an expected value. Any Changed event on
 * the context re-evaluates it. Several celebration transitions use it on keys such as launched,
 * reset, ended and prepared.
 */
using Assets.scripts.Common.States;
using System;

namespace Assets.scripts.Common.Scenarios.Global.Conditions.FlowchartConditions
{
    public class ContextBoolVariableCondition : ScenarioCondition
    {
        private readonly IContext _context;
        private readonly bool _value;
        private readonly string _key;

        public ContextBoolVariableCondition(IContext context, bool value,
            string key)
        {
            _context = context;
            _value = value;
            _key = key;
        }

        public override void StartListen()
        {
            // Here the base start runs before the Changed handler is attached, which is the
            // reverse of the order in the sibling conditions.
            base.StartListen();

            _context.Changed += HandleVariableChanged;
        }

        private void HandleVariableChanged(object sender, EventArgs e)
        {
            CheckExecuteStatus();
        }

        public override void StopListen()
        {
            base.StopListen();

            _context.Changed -= HandleVariableChanged;
        }

        protected override void CheckExecuteStatus()
        {
            CanExecute = EvaluateCondition();
        }

        private bool EvaluateCondition()
        {
            // A missing key reads as false. With _value false, an unset key therefore matches: an
            // absent "prepared" satisfies a condition expecting false.
            var value = _context.Get(_key, false);
            return value == _value;
        }
    }
}
