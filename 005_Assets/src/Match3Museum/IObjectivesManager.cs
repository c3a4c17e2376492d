using System;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// The player's current objectives, kept per story chain.
    /// </summary>
    public interface IObjectivesManager
    {
        event EventHandler<EventArgsGeneric<IObjective>> AddedObjective;

        /// <summary>
        /// The current objective of the given type, or null when there is none.
        /// </summary>
        IObjective GetCurrentObjective(string objectiveType);

        void AddObjective(IObjective objective, StoryChainType chainType);
    }
}
