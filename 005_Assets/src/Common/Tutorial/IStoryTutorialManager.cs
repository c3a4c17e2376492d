/*
 * Starts story tutorials, with a TutorialStep event carrying an int and a ScenarioId.
 */
using System;
using Assets.scripts.Common.Scenarios.Global;

namespace Common.Tutorial
{
    public interface IStoryTutorialManager
    {
        event EventHandler<EventArgsGeneric<int, ScenarioId>> TutorialStep;
        
        void InitTutorials();
    }
}
