/*
 * Holds extended scenarios under the ScenarioId that AddScenario returns. They can be removed by
 * id, by instance, by scenario type or all at once, and ScenarioFinished carries the IScenario.
 */
using System;
using Common;

namespace Assets.scripts.Common.Scenarios.Global
{
    public interface IScenariosQueue
    {
        event EventHandler<EventArgsGeneric<IScenario>> ScenarioFinished;

        bool HasScenario(ScenarioId id);

        ScenarioId AddScenario(IExtendedScenario scenario);

        void RemoveScenario(ScenarioId id);
        void RemoveScenario(IExtendedScenario scenario);

        void RemoveScenariosOfType(ScenarioType scenarioType);
        void Clear();
    }
}
