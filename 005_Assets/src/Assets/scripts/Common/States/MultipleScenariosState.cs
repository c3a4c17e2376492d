/*
 * Celebration state that queues a list of scenarios on Enter and drops each from its list once it
 * finishes. Exit unsubscribes and pulls every scenario still listed out of the scenarios queue.
 */
using System;
using System.Collections.Generic;
using Assets.scripts.Common.Scenarios.Global;
using Common;

namespace Assets.scripts.Common.States
{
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
            // A copy is iterated because a scenario that finishes during AddScenario runs the
            // handler, which removes entries from _commands.
            foreach (var command in _commands.ToArray())
            {
                command.Scenario.Finished += HandleScenarioFinished;

                _scenariosQueue.AddScenario(command);

            }
        }

        /// <summary>
        /// The sender is the scenario that finished; its entry is found by that scenario.
        /// </summary>
        private void HandleScenarioFinished(object sender, EventArgs e)
        {
            var scenario = (IScenario) sender;
            scenario.Finished -= HandleScenarioFinished;

            // Dropping the finished entry means Exit only dequeues scenarios that have not yet
            // reported Finished.
            _commands.RemoveAll(c => c.Scenario == scenario);
        }

        public override void Exit()
        {
            foreach (var command in _commands)
            {
                command.Scenario.Finished -= HandleScenarioFinished;

                _scenariosQueue.RemoveScenario(command.Scenario.Id);
            }
        }
    }
}
