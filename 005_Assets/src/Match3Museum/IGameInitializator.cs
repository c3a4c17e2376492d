using System;
using System.Collections.Generic;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// Boots the game: runs the boot commands and hands the saved state to every service, in the
    /// order of the events below.
    /// </summary>
    public interface IGameInitializator
    {
        event EventHandler<EventArgsGeneric<bool, IPendingOperationsContainer>> BeforeOverwriteGameState;
        event EventHandler<EventArgsGeneric<IDataRepository>> UpdateGameStateFromRepositoryOrder0;
        event EventHandler<EventArgsGeneric<IDataRepository>> UpdateGameStateFromRepositoryOrder1;
        event EventHandler<EventArgsGeneric<IDataRepository>> UpdateGameStateFromRepository;
        event EventHandler<EventArgsGeneric<Dictionary<string, object>>> UpdateGameState;
        event EventHandler<EventArgsGeneric<bool>> AfterOverwriteGameState;
        event EventHandler GameInitialized;

        bool IsUpdateInProgress { get; }
    }
}
