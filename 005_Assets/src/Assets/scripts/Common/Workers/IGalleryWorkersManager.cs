/*
 * Declares a manager that adds and removes gallery workers per layer and reports its busy state;
 * removal takes a key string, not the worker instance.
 */
namespace Assets.scripts.Common.Workers
{
    using global::Common;
    using System;

    public interface IGalleryWorkersManager
    {
        event EventHandler<EventArgsGeneric<bool>> BusyStateChanged;

        bool IsBusy { get; }

        void AddWorker(IGalleryWorker worker, WorkerLayerTypes layer);

        void RemoveWorker(string workerKey, WorkerLayerTypes layer);
    }
}
