using System;
using System.Collections.Generic;
using Assets.scripts.Common.Scenarios.Global;
using Common;

namespace Assets.scripts.Common.States
{
    /// <summary>
    /// Celebration state that queues several scenarios on Enter and, on Exit, pulls any that have
    /// not finished out of the queue.
    /// </summary>
    public class MultipleScenariosState : BaseCelebrationState
    {
        private List<IExtendedScenario> _commands;
        private readonly IScenariosQueue _scenariosQueue;

        public MultipleScenariosState(CelebrationStates type, IContext context, List<IExtendedScenario> commands, IScenariosQueue scenariosQueue) : base(type, context)
        {
            _commands = commands;
            _scenariosQueue = scenariosQueue;
        }

        public override void Enter()
        {
            foreach (var command in _commands)
            {
                // Subscribes before queuing, so a scenario that finishes while it is being added
                // is still caught.
                command.Scenario.Finished += HandleScenarioFinished;

                _scenariosQueue.AddScenario(command);

            }
        }

        /// <summary>
        /// Assumes the sender is the IExtendedScenario itself; any other sender makes the cast null
        /// and throws.
        /// </summary>
        private void HandleScenarioFinished(object sender, EventArgs e)
        {
            (sender as IExtendedScenario).Scenario.Finished -= HandleScenarioFinished;

            // Finished scenarios leave the list so Exit does not remove them from the queue again.
            _commands.Remove(sender as IExtendedScenario);
        }

        public override void Exit()
        {
            // Finished handlers must not fire during this loop, because removing from the list
            // while it is being walked throws.
            foreach (var command in _commands)
            {
                command.Scenario.Finished -= HandleScenarioFinished;

                _scenariosQueue.RemoveScenario(command.Scenario.Id);
            }
        }
    }
}
