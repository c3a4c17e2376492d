/*
 * Loads interactive object visuals asynchronously for a flow type, with a force flag. It reports
 * through a property and an event whether the necessary objects are loaded, and can be reset,
 * switched on or off, and given a camera rect.
 */
using System;
using Match3Museum;
using UnityEngine;

namespace Common.InteractiveObjects
{
    public enum ShowInteractiveFlowTypes
    {
        /// <summary>
        /// Zero value of the enum, so it is the default.
        /// </summary>
        Unknown,
        LocationLoading,
        Quests,
        Flowchart,
        Service
    }
    
    public interface IInteractivesLoaderManager
    {
        void LoadAsync(IInteractiveObjectVisual interactive, ShowInteractiveFlowTypes flowType, bool force);

        void Reset();
        
        event EventHandler<EventArgsGeneric<bool>> NecessaryObjectsLoadedStateChanged;

        bool IsNecessaryObjectsLoaded { get; }

        void SetWorkingStatus(bool isWorking);

        void SetCameraRect(Rect cameraRect);
    }
}
