/*
 * Marks tutorials finished or reset by ScenarioId and answers whether one is finished. It raises
 * TutorialStateUpdated with the id.
 */
using System;
using Assets.scripts.Common.Scenarios.Global;
using Common;

namespace Assets.scripts.Common.Scenarios.Tutorial
{
    public interface IFinishedTutorialsManager
    {
        event EventHandler<EventArgsGeneric<ScenarioId>> TutorialStateUpdated;
        
        bool IsFinished(ScenarioId id);
        void FinishTutorial(ScenarioId id);
        void ResetTutorial(ScenarioId id);
    }
}
