using System;
using System.Collections;

namespace Common
{
    /// <summary>
    /// A step of the board's work, run by the workers manager as a coroutine. A worker that waits
    /// for its finish holds the queue until it raises EndWork; a stopped manager stops its worker.
    /// </summary>
    public abstract class Worker
    {
        protected bool _waitingForFinish = true;
        protected bool _wait = true;

        protected bool _waitFinish = true;

        public event EventHandler<EventArgsGeneric<object>> EndWork;

        public virtual bool WaitFinish => true;

        public virtual bool BlocksField => false;

        public virtual bool CanWork => true;

        public bool IsStopped { get; set; }

        protected bool IsWorking { get; set; }

        public virtual void Initialize(params object[] args)
        {
        }

        public abstract IEnumerator Start();

        protected void OnEndWork(EventArgsGeneric<object> e = null)
        {
            EndWork?.Invoke(this, e);
        }

        protected void OnEndWork()
        {
            OnEndWork(null);
        }
    }
}
