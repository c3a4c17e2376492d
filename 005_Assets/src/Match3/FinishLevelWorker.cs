/*
 * Passes the result from Initialize to the match-3 finalizer and waits for its End event. It then
 * ends its step and stops the workers manager. Initialize must run first, with args[0] a
 * GameResultType.
 */
using System;
using System.Collections;
using Common;

namespace Match3
{
    public class FinishLevelWorker : Worker
    {
        private GameResultType _result;

        private readonly IMatch3Finalizer _match3Finalizer;
        private readonly IWorkersManager _workersManager;

        public FinishLevelWorker(IMatch3Finalizer match3Finalizer, IWorkersManager workersManager)
        {
            _match3Finalizer = match3Finalizer;
            _workersManager = workersManager;
        }

        public override void Initialize(params object[] args)
        {
            _result = (GameResultType)args[0];
        }

        public override bool WaitFinish
        {
            get { return false; }
        }

        public override IEnumerator Start()
        {
            // Subscribed before FinishLevel, so an End raised during that call is still handled.
            _match3Finalizer.End += OnFinilizerEnd;
            _match3Finalizer.FinishLevel(_result);
            yield break;
        }

        private void OnFinilizerEnd(object sender, EventArgs e)
        {
            _match3Finalizer.End -= OnFinilizerEnd;
            _waitFinish = false;
            OnEndWork(null);
            _workersManager.Stop();
        }

    }
}
