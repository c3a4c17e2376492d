/*
 * A scroll that can be locked, unlocked and reset, reporting its Locked state and when a drag
 * starts and stops.
 */
using System;

namespace Assets.scripts.Common.Gallery.Visual
{
    public interface IBlockedScroll
    {
        event EventHandler DragStarted;
        event EventHandler DragStopped;
        bool Locked { get; }

        void LockScroll();
        void UnlockScroll();
        void ResetScroll();
    }
}
