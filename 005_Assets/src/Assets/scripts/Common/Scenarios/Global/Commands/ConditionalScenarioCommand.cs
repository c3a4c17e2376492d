/*
 * Wraps another scenario command and runs it only if a one-time condition holds when Execute is
 * called; otherwise it finishes at once. When the inner command runs, this command finishes only
 * after the inner command raises Finished.
 */
using System;
using Assets.scripts.Common.Scenarios.Global.Conditions;

namespace Assets.scripts.Common.Scenarios.Global.Commands
{
    public class ConditionalScenarioCommand : AbstractBaseScenarioCommand
    {
        private readonly IScenarioCommand _command;
        private readonly IOneTimeCondition _nonSkipCondition;

        public ConditionalScenarioCommand(IScenarioCommand command, IOneTimeCondition nonSkipCondition)
        {
            _command = command;
            _nonSkipCondition = nonSkipCondition;
        }

        public override void Execute()
        {
            ExecuteInternal();
        }

        private void ExecuteInternal()
        {
            // IsValid is read once, at execution time, and is not watched afterwards.
            if (_nonSkipCondition.IsValid)
            {
                _command.Finished += HandleCommandDone;
                _command.Execute();
            }
            else
            {
                Finish();
            }
        }

        private void HandleCommandDone(object sender, EventArgs e)
        {
            // The handler is detached before finishing, so a later Finished from the inner command
            // does not finish this command again.
            _command.Finished -= HandleCommandDone;
            Finish();
        }
    }
}
