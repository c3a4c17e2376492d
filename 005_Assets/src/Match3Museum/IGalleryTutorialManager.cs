/*
 * Declares a tutorial source that raises TutorialStep with an int and a ScenarioId.
 */
using System;
using Assets.scripts.Common.Scenarios.Global;
using Common;

namespace Match3Museum
{
    public interface IGalleryTutorialManager
    {
        event EventHandler<EventArgsGeneric<int, ScenarioId>> TutorialStep;
    }
}
