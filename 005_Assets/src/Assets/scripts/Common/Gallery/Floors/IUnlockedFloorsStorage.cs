/*
 * Records unlocked floors by number, reports a floor's unlocked state and raises FloorUnlocked
 * carrying an int.
 */
using System;
using Common;

namespace Assets.scripts.Common.Gallery.Floors
{
    public interface IUnlockedFloorsStorage
    {
        event EventHandler<EventArgsGeneric<int>> FloorUnlocked;

        bool GetIsUnlocked(int floor);

        void UnlockFloor(int floor);
    }
}
