/*
 * Keeps lockers per UI layer; IsLocked answers per layer, and LockedStateChanged carries the layer
 * and a bool.
 */
using System;

namespace Common
{
    public interface IUILockerModel
    {
        event EventHandler<EventArgsGeneric<UILockerLayer, bool>> LockedStateChanged;

        bool IsLocked(UILockerLayer layer);

        void AddLocker(IUILocker locker, UILockerLayer layer);

        void RemoveLocker(IUILocker locker, UILockerLayer layer);
    }
}
