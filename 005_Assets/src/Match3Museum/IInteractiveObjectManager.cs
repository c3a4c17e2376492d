/*
 * Handles interactive objects on the loaded map by name, showing and hiding them with save and
 * force options, and reports visibility changes and object events through its two events.
 */
using System;
using Common;
using Common.InteractiveObjects;
using Swaps.Interactive;

namespace Match3Museum
{
    /// <summary>
    /// The interactive objects on the loaded map.
    /// </summary>
    public interface IInteractiveObjectManager
    {
        event EventHandler<EventArgsGeneric<InteractiveObjectsNames, bool>> InteractiveVisibleChanged;

        event EventHandler<EventArgsGeneric<InteractiveObjectsEvents, IInteractiveObjectVisual>> InteractiveEvent;

        bool IsInteractiveObjectShown(InteractiveObjectsNames name);

        bool IsInteractiveObjectThere(InteractiveObjectsNames name);

        IInteractiveObjectVisual[] GetGroupInteractivesByNameGroup(string nameGroup);

        /// <summary>
        /// Show takes a flow type and a sound flag that Hide lacks; both take save and force.
        /// </summary>
        void ShowInteractiveObject(InteractiveObjectsNames name, ShowInteractiveFlowTypes flowType, bool withSound, bool withSave, bool force);

        void HideInteractiveObject(InteractiveObjectsNames name, bool withSave, bool force);

        void ResetAll();

        /// <summary>
        /// Resets only the listed names, where ResetAll takes none.
        /// </summary>
        void ResetInteractives(InteractiveObjectsNames[] names);
    }
}
