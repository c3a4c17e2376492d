/*
 * Records completed floors by number and raises FloorCompleted carrying an int.
 */
using System;
using Common;

namespace Assets.scripts.Common.Gallery.Floors
{
    public interface ICompletedFloorsStorage
    {
        event EventHandler<EventArgsGeneric<int>> FloorCompleted;
        bool IsCompleted(int floor);
        void CompleteFloor(int floor);
    }
}
