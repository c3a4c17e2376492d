/*
 * Wraps a single delegate as a scenario command: Execute runs the action if one was given and then
 * calls Finish, so a null action completes at once.
 */
#region

using System;

#endregion

namespace Assets.scripts.Common.Scenarios.Global.Commands
{
    public class OneActionScenarioCommand : AbstractBaseScenarioCommand
    {
        private readonly Action _action;

        public OneActionScenarioCommand(Action action)
        {
            _action = action;
        }

        public override void Execute()
        {
            if (_action != null)
            {
                _action();
            }
            Finish();
        }
    }
}
