/*
 * Keeps only the operations still running. Each Add or Check drops the finished ones and sets
 * IsInProgress to whether any remain; an empty list reads false.
 */
using System.Collections.Generic;
using System.Linq;

namespace Match3Museum
{
    public class PendingOperationsContainer : IPendingOperationsContainer
    {
        private readonly List<IPendingOperation> _operations = new List<IPendingOperation>();

        public bool IsInProgress { get; private set; }

        public void Add(IPendingOperation op)
        {
            _operations.Add(op);
            Check();
        }

        public void Check()
        {
            _operations.RemoveAll(op => !op.IsInProgress);
            IsInProgress = _operations.Any();
        }
    }
}
