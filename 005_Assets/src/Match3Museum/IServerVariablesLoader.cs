using System;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// The variables the game's server gives (settings that change without a new build). Variables
    /// is null until they have been loaded.
    /// </summary>
    public interface IServerVariablesLoader
    {
        event EventHandler<EventArgsGeneric<IDataRepository>> VariablesPreloaded;
        event EventHandler<EventArgsGeneric<IDataRepository>> VariablesLoaded;

        IDataRepository Variables { get; }

        /// <summary>
        /// VariablesPreloaded follows the answer; VariablesLoaded too unless preload is set.
        /// </summary>
        void LoadVariables(bool preload);
    }
}
