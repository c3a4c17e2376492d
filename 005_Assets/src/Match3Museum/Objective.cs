/*
 * Advances an objective's saved model through the stage list from its progress config. Each
 * FinishCurrentStage moves the stage index on by one, and passing the last stage sets the Done
 * flag.
 */
using System;

namespace Match3Museum
{
    /// <summary>
    /// A story objective with the stages its progress config lists: finishing the last stage
    /// finishes the objective.
    /// </summary>
    public class Objective : IObjective
    {
        private readonly LevelProgressInfo _progressInfo;

        public Objective(ObjectiveModel model, LevelProgressInfo progressInfo)
        {
            Model = model;
            _progressInfo = progressInfo;
        }

        public event EventHandler ObjectiveFinished;
        public event EventHandler BeforeStageFinished;

        public ObjectiveModel Model { get; private set; }

        public string ObjectiveType => Model.ObjectiveType;

        public int CurrentStageIndex => Model.CurrentStageIndex;

        public bool IsDone()
        {
            // Status is tested as a flag, so any other bits set in it do not matter.
            return (Model.ObjectiveStatus & ObjectiveStatus.Done) == ObjectiveStatus.Done;
        }

        public void FinishCurrentStage()
        {
            if (IsDone())
            {
                return;
            }
            // Raised before the index moves, so handlers still see the stage being finished.
            BeforeStageFinished?.Invoke(this, EventArgs.Empty);
            Model.CurrentStageIndex++;
            // With three stages, finishing at index 2 makes it 3, which equals the count, so the
            // objective is done.
            if (Model.CurrentStageIndex >= _progressInfo.Stages.Count)
            {
                Model.ObjectiveStatus |= ObjectiveStatus.Done;
                ObjectiveFinished?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Skip()
        {
            // Each pass advances one stage; an objective that is already done exits at once.
            while (!IsDone())
            {
                FinishCurrentStage();
            }
        }
    }
}
