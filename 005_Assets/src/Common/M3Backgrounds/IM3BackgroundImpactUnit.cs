/*
 * A disposable unit, begun by Init, with events for an M3Background added or removed.
 */
using System;

namespace Common.M3Backgrounds
{
    public interface IM3BackgroundImpactUnit : IDisposable
    {
        event EventHandler<EventArgsGeneric<M3Background>> BackgroundAdded;

        event EventHandler<EventArgsGeneric<M3Background>> BackgroundRemoved;

        void Init();
    }
}
