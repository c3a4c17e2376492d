/*
 * Worker that receives a list of workers managers and a worker factory through Initialize. When
 * its coroutine runs, it suspends once, walks the manager list by index, clears its waiting flag
 * so WaitFinish reports false, and ends with a null argument.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Match3
{
    public sealed class PlayVisualizationWorker : Worker
    {
        private List<IWorkersManager> _workersManagers;
        private IFactory<IWorker, WorkersTypes> _poolWorkers;

        public override bool WaitFinish => _waitingForFinish;

        public override void Initialize(params object[] args)
        {
            // args must hold the manager list at index 0 and the factory at index 1, or the casts
            // throw.
            _workersManagers = (List<IWorkersManager>)args[0];
            _poolWorkers = (IFactory<IWorker, WorkersTypes>)args[1];
        }

        public override IEnumerator Start()
        {
            yield return null;
            int i = 0;
            while (i < _workersManagers.Count)
            {
                var wait = true;
                var mngr = _workersManagers[i];

                i++;


            }

            _waitingForFinish = false;

            OnEndWork(null);
        }
    }
}
