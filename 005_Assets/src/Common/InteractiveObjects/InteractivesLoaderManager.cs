/*
 * Routes each show request to a loader chosen by its flow type and fans out pause, camera and
 * reset calls to every loader. Location loading goes through the queued, camera-aware loader;
 * flowchart, quest and service requests are shown immediately. The manager listens to every
 * loader's status event and raises its own event when the combined status, true only when all
 * loaders report loaded, changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.scripts._api.InteractiveObject.Loader;
using Match3Museum;
using UnityEngine;

namespace Common.InteractiveObjects
{
    public class InteractivesLoaderManager : IInteractivesLoaderManager
    {
        private readonly ILoadingInteractiveTransactionsHolder _transactionsHolder;
        /// <summary>
        /// Filled once in the constructor and never changed, so the set of supported flow types is
        /// fixed.
        /// </summary>
        private readonly Dictionary<ShowInteractiveFlowTypes, IShowInteractiveLoader> _loaders;
        /// <summary>
        /// Last combined status raised; starts false, like the queue's own flag.
        /// </summary>
        private bool _necessaryObjectsLoadedStatus;

        public InteractivesLoaderManager(ILoadingInteractiveTransactionsHolder transactionsHolder)
        {
            _transactionsHolder = transactionsHolder;
            // Only the location loader registers with the shared transactions holder; the
            // immediate loaders never open a transaction.
            _loaders = new Dictionary<ShowInteractiveFlowTypes, IShowInteractiveLoader>
            {
                { ShowInteractiveFlowTypes.LocationLoading, new ShowInteractiveLoaderQueue(_transactionsHolder) },
                { ShowInteractiveFlowTypes.Flowchart, new ShowInteractiveLoaderImmediate() },
                { ShowInteractiveFlowTypes.Quests, new ShowInteractiveLoaderImmediate() },
                { ShowInteractiveFlowTypes.Service, new ShowInteractiveLoaderImmediate() }
            };
            foreach (var kvp in _loaders)
            {
                // Subscribed for the manager's lifetime; the immediate loaders never raise this
                // event, so in practice only the queue triggers a recompute.
                kvp.Value.NecessaryObjectsLoadedStateChanged += HandleNecessaryObjectsLoadedStatusChanged;
            }
        }

        public event EventHandler<EventArgsGeneric<bool>> NecessaryObjectsLoadedStateChanged;

        public void LoadAsync(IInteractiveObjectVisual interactive, ShowInteractiveFlowTypes flowType, bool force)
        {
            // An unknown flow type is logged and the request is dropped; the object is never
            // shown.
            if (!_loaders.ContainsKey(flowType))
            {
                Debug.LogError("Unknown flow type: " + flowType);
                return;
            }

            _loaders[flowType].Load(interactive, force);
        }

        public void SetWorkingStatus(bool isWorking)
        {
            foreach (var kvp in _loaders)
            {
                kvp.Value.SetWorkingStatus(isWorking);
            }
        }

        public void SetCameraRect(Rect cameraRect)
        {
            foreach (var kvp in _loaders)
            {
                kvp.Value.SetCameraRect(cameraRect);
            }
        }

        public void Reset()
        {
            foreach (var kvp in _loaders)
            {
                kvp.Value.Reset();
            }
        }

        /// <summary>
        /// Immediate loaders always report true, so this equals the location queue's status.
        /// </summary>
        public bool IsNecessaryObjectsLoaded => _loaders.All(i => i.Value.IsNecessaryObjectsLoaded);

        private void HandleNecessaryObjectsLoadedStatusChanged(object sender, EventArgsGeneric<bool> e)
        {
            // Recomputes from all loaders instead of trusting the event value, and raises only
            // when the combined result differs from the last one sent.
            var status = IsNecessaryObjectsLoaded;
            if (status != _necessaryObjectsLoadedStatus)
            {
                _necessaryObjectsLoadedStatus = status;
                OnNecessaryObjectsLoadedStateChanged(new EventArgsGeneric<bool>(_necessaryObjectsLoadedStatus));
            }
        }

        protected virtual void OnNecessaryObjectsLoadedStateChanged(EventArgsGeneric<bool> e)
        {
            NecessaryObjectsLoadedStateChanged?.Invoke(this, e);
        }
    }
}
