using System;
using Common;

namespace Match3
{
    /// <summary>
    /// Whether the dinosaur item of the level has left the slot it started in.
    /// </summary>
    public interface IDinoManager
    {
        event EventHandler<EventArgsGeneric<bool>> DinoMovedStateChanged;

        bool IsDinoMoved { get; }
    }
}
