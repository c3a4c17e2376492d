using System;
using System.Collections;
using System.Collections.Generic;
using Match3;

namespace Common
{
    /// <summary>
    /// Runs the added workers one after another; AllWorkDone follows the last one.
    /// </summary>
    public class WorkersManager : IWorkersManager
    {
        private readonly ICoroutine _coroutine;
        private readonly Queue<Worker> _workers = new Queue<Worker>();
        private bool _stopped;

        public event EventHandler AllWorkDone;

        public WorkersManager(ICoroutine coroutine)
        {
            _coroutine = coroutine;
        }

        public bool IsBusy { get; private set; }

        public void AddWorker(Worker worker)
        {
            _workers.Enqueue(worker);
            if (!IsBusy)
            {
                IsBusy = true;
                _stopped = false;
                _coroutine.StartCoroutine(Run());
            }
        }

        public void Stop()
        {
            _stopped = true;
            _workers.Clear();
        }

        private IEnumerator Run()
        {
            while (_workers.Count > 0 && !_stopped)
            {
                var worker = _workers.Dequeue();
                var ended = false;
                worker.EndWork += (sender, e) => ended = true;
                yield return _coroutine.StartCoroutine(worker.Start());
                while (worker.WaitFinish && !ended && !_stopped)
                {
                    yield return null;
                }
            }
            IsBusy = false;
            AllWorkDone?.Invoke(this, EventArgs.Empty);
        }
    }
}
