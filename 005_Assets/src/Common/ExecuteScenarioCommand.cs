/*
 * Queues an extended scenario and completes only after that scenario raises Finished. The handler
 * then unsubscribes itself, so a repeated Finished from the same scenario cannot call OnDone again
 * through this subscription.
 */
using System;
using Assets.scripts.Common.Scenarios.Global;

namespace Common
{
    public class ExecuteScenarioCommand : Command
    {
        private readonly IScenariosQueue _scenariosQueue;
        private readonly IExtendedScenario _extendedScenario;

        public ExecuteScenarioCommand(IScenariosQueue scenariosQueue, IExtendedScenario extendedScenario)
        {
            _scenariosQueue = scenariosQueue;
            _extendedScenario = extendedScenario;
        }

        public override void Do()
        {
            // Subscribing before queuing ensures that a scenario finishing during AddScenario is
            // still observed.
            _extendedScenario.Scenario.Finished += HandleScenarioFinished;
            _scenariosQueue.AddScenario(_extendedScenario);
        }

        private void HandleScenarioFinished(object sender, EventArgs e)
        {
            (((IScenario)sender)).Finished -= HandleScenarioFinished;
            OnDone();
        }
    }
}
