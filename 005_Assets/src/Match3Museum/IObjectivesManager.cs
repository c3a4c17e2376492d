using System;
using System.Collections.Generic;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// The player's current objectives, kept per story chain, and the finished ones.
    /// </summary>
    public interface IObjectivesManager
    {
        event EventHandler ObjectivesLoaded;

        event EventHandler<EventArgsGeneric<IObjective>> AddedObjective;

        /// <summary>
        /// Raised before a stage of a current objective finishes, while CurrentStageIndex still
        /// names it.
        /// </summary>
        event EventHandler<EventArgsGeneric<IObjective>> BeforeStageFinished;

        event EventHandler<EventArgsGeneric<IObjective>> FinishedObjective;

        /// <summary>
        /// Raised after every FinishedObjective handler has run.
        /// </summary>
        event EventHandler<EventArgsGeneric<IObjective>> AfterObjectiveFinished;

        /// <summary>
        /// The current objective of the given type, or null when there is none.
        /// </summary>
        IObjective GetCurrentObjective(string objectiveType);

        IObjective[] GetCurrentObjectives();

        void AddObjective(IObjective objective, StoryChainType chainType);

        bool IsObjectiveFinished(string objectiveType);

        List<string> GetFinishedObjectives();

        /// <summary>
        /// Forgets the objective, current or finished.
        /// </summary>
        void ResetObjective(string objectiveType);
    }
}
