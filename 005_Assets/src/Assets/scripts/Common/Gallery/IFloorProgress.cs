/*
 * Reports one floor's progress value and raises ProgressChanged carrying an int.
 */
using System;
using Common;

namespace Assets.scripts.Common.Gallery
{
    public interface IFloorProgress
    {
        event EventHandler<EventArgsGeneric<int>> ProgressChanged;

        int Floor { get; }

        int Progress { get; }
    }
}
