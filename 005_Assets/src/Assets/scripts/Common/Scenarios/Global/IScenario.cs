/*
 * Runnable scenario with a type and an id that starts from a step index, 0 by default, and can be
 * reset. It reports its start, its finish and each finished step as an int, and carries hashtags
 * with a priority.
 */
using System;
using Common;

namespace Assets.scripts.Common.Scenarios.Global
{
    public interface IScenario
    {
        event EventHandler Started;
        event EventHandler Finished;
        event EventHandler<EventArgsGeneric<int>> StepFinished;

        ScenarioType ScenarioType { get; }
        ScenarioId Id { get; }
        void Start(int index = 0);
        void Reset();

        ScenarioHashtag ScenarioHashtag { get; }
        int HashtagPriority { get; }
        bool HasHashtag(ScenarioHashtag hashtag);
        bool HasConsumableHashtag(ScenarioHashtag hashtag);
    }
}
