using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Match3
{
    public interface IMatch3ObjectivesManager
    {
        /// <summary>
        /// Raised when an objective's count moves.
        /// </summary>
        event EventHandler ProgressChanged;

        /// <summary>
        /// Raised with a level's objectives before they run; listeners may add their own.
        /// </summary>
        event EventHandler<Common.EventArgsGeneric<List<IMatch3Objective>>> BeforeObjectivesLoaded;

        bool IsAllObjectivesDone { get; }

        /// <summary>
        /// The share of the objectives' items already collected, from 0 to 1.
        /// </summary>
        float Progress { get; }

        ReadOnlyCollection<IMatch3Objective> GetObjectives();

        bool IsObjectiveItem(ItemType itemType);
    }
}
