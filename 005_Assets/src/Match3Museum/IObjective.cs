using System;

namespace Match3Museum
{
    /// <summary>
    /// A story task, known by its objective type, done in stages.
    /// </summary>
    public interface IObjective
    {
        event EventHandler ObjectiveFinished;
        event EventHandler BeforeStageFinished;

        string ObjectiveType { get; }

        int CurrentStageIndex { get; }

        bool IsDone();

        void FinishCurrentStage();

        /// <summary>
        /// Finishes every stage left, as when the objective is bought.
        /// </summary>
        void Skip();
    }
}
