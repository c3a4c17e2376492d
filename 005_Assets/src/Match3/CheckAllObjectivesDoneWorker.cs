/*
 * Checks once whether every match-3 objective is complete and, if so, waits half a second and
 * queues a pooled FinishLevelWorker with a win result on the workers manager. On both paths it
 * then clears its wait flag and signals the end of its own step.
 */
using System.Collections;
using Common;
using UnityEngine;

namespace Match3
{
    public class CheckAllObjectivesDoneWorker : Worker
    {
        private WorkersManager _worker;

        private readonly IMatch3ObjectivesManager _match3ObjectivesManager;
        private readonly ITimersManager _timersManager;
        private readonly IPoolManager _poolManager;

        public CheckAllObjectivesDoneWorker(WorkersManager worker, IMatch3ObjectivesManager match3ObjectivesManager, ITimersManager timersManager, IPoolManager poolManager)
        {
            _worker = worker;
            _match3ObjectivesManager = match3ObjectivesManager;
            _timersManager = timersManager;
            _poolManager = poolManager;
        }

        public override bool WaitFinish
        {
            get { return _waitFinish; }
        }

        public override IEnumerator Start()
        {
            // When objectives remain, no finish worker is queued and the step simply ends.
            if (_match3ObjectivesManager.IsAllObjectivesDone)
            {
                yield return new WaitForSeconds(0.5f);
                // The result is passed to FinishLevelWorker.Initialize as args[0].
                var finishLevelWorker = _poolManager.Create<FinishLevelWorker>();
                finishLevelWorker.Initialize(GameResultType.Win);
                _worker.AddWorker(finishLevelWorker);
            }

            _waitFinish = false;
            OnEndWork(null);
        }
    }
}
