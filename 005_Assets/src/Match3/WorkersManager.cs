/*
 * A single coroutine drains the queue. Each worker's Start coroutine is run to its end; if the
 * worker's WaitFinish is true, the loop then polls once per frame until EndWork fires or Stop is
 * called. Workers added during a run join the same queue, and only an add to an idle manager
 * starts a new coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Match3;

namespace Common
{
    /// <summary>
    /// Runs the added workers one after another; AllWorkDone follows the last one. Stop drops the
    /// queue and stops the worker at work.
    /// </summary>
    public class WorkersManager : IWorkersManager
    {
        private readonly ICoroutine _coroutine;
        private readonly Queue<Worker> _workers = new Queue<Worker>();
        private bool _stopped;
        private Worker _current;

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
                // Clears a stop left from an earlier run, so the new queue gets processed.
                _stopped = false;
                _coroutine.StartCoroutine(Run());
            }
        }

        public void Stop()
        {
            _stopped = true;
            _workers.Clear();
            if (_current != null)
            {
                _current.IsStopped = true;
            }
        }

        private IEnumerator Run()
        {
            while (_workers.Count > 0 && !_stopped)
            {
                // _current lets Stop reach the worker that is running.
                var worker = _current = _workers.Dequeue();
                var ended = false;
                // Each worker gets its own captured flag, so an earlier worker's late EndWork
                // cannot end the current worker's wait.
                worker.EndWork += (sender, e) => ended = true;
                yield return _coroutine.StartCoroutine(worker.Start());
                // A worker whose WaitFinish is false lets the queue move on as soon as its
                // coroutine returns.
                while (worker.WaitFinish && !ended && !_stopped)
                {
                    yield return null;
                }
            }
            _current = null;
            IsBusy = false;
            // Raised after Stop as well, once the loop exits.
            AllWorkDone?.Invoke(this, EventArgs.Empty);
        }
    }
}
