/*
 * Takes workers to run, reports being busy and signals when all work is done.
 */
using System;
using Match3;

namespace Common
{
    public interface IWorkersManager
    {
        event EventHandler AllWorkDone;

        bool IsBusy { get; }

        void AddWorker(Worker worker);

        void Stop();
    }
}
