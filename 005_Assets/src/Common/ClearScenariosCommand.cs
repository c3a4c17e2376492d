/*
 * Empties the injected scenarios queue, then calls OnDone right away, so the command finishes
 * within the same Do call.
 */
using Assets.scripts.Common.Scenarios.Global;

namespace Common
{
    public class ClearScenariosCommand : Command
    {
        private readonly IScenariosQueue _scenariosQueue;

        public ClearScenariosCommand(IScenariosQueue scenariosQueue)
        {
            _scenariosQueue = scenariosQueue;
        }

        public override void Do()
        {
            _scenariosQueue.Clear();
            OnDone();
        }
    }
}
