/*
 * Shows an interactive object at once on the calling thread, with no queue, camera tracking or
 * pause support. Its state methods are empty and it reports its necessary objects as always
 * loaded.
 */
using System;
using Common;
using Match3Museum;
using UnityEngine;

namespace Assets.scripts._api.InteractiveObject.Loader
{
    public class ShowInteractiveLoaderImmediate : IShowInteractiveLoader
    {
        public void Load(IInteractiveObjectVisual interactive, bool force)
        {
            var command = new ShowInteractiveCommand(force);
            // Marked ready before the command runs, matching the order used by the queued loader.
            interactive.MarkAsReadyToShow();
            command.Execute(interactive);
        }

        /// <summary>
        /// Constant true, so this loader never holds back the manager's combined status.
        /// </summary>
        public bool IsNecessaryObjectsLoaded => true;

        public event EventHandler<EventArgsGeneric<bool>> NecessaryObjectsLoadedStateChanged;

        public void SetCameraRect(Rect cameraPosition)
        {

        }

        public void SetWorkingStatus(bool isWorking)
        {

        }

        public void Reset()
        {

        }
    }
}
