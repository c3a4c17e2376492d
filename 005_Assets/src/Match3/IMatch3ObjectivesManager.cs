using System;
using System.Collections.ObjectModel;

namespace Match3
{
    public interface IMatch3ObjectivesManager
    {
        /// <summary>
        /// Raised when an objective's count moves.
        /// </summary>
        event EventHandler ProgressChanged;

        bool IsAllObjectivesDone { get; }

        ReadOnlyCollection<IMatch3Objective> GetObjectives();
    }
}
