/*
 * Gives each floor's progress as a number or as an IFloorProgress, and tells whether all floors
 * are completed.
 */
using System;
using Common;

namespace Assets.scripts.Common.Gallery
{
    public interface IFloorsProgress
    {
        event EventHandler<EventArgsGeneric<int, int>> FloorProgressChanged;
        int GetProgress(int floor);
        IFloorProgress GetFloorProgress(int floor);
        bool AreAllFloorsCompleted();
    }
}
