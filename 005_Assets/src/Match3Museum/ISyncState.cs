using System;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// Whether the game state is being synced (loaded over the running game); SyncStateChanged
    /// follows its start and end.
    /// </summary>
    public interface ISyncState
    {
        event EventHandler<EventArgsGeneric<bool>> SyncStateChanged;

        bool InProgress { get; }
    }
}
