/*
 * Holds a settable current floor and the floor count. It raises CurrentFloorChanged and
 * AfterCurrentFloorChanged, both carrying an int.
 */
using System;
using Common;

namespace Assets.scripts.Common.Gallery
{
    public interface IGalleryFloorHolder
    {
        event EventHandler<EventArgsGeneric<int>> CurrentFloorChanged;
        event EventHandler<EventArgsGeneric<int>> AfterCurrentFloorChanged;
        int FloorsCount { get; }
        int CurrentFloor { get; set; }
    }
}
