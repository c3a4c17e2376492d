/*
 * Fluent builder for IExtendedScenario in which each method except Build returns
 * IScenariosBuilder, so calls chain. It collects an id, commands, a priority, a scenario, a
 * builder type, conditions, and the parameterless OnStory, OutOfLevel and OnHud options before
 * Build.
 */
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Scenarios.Global.Priority;

namespace Assets.scripts.Common.Scenarios.Global.Builder
{
    public enum ScenariosBuilderType
    {
        Composite,
        CompositeTutorial
    }

    public interface IScenariosBuilder
    {
        IScenariosBuilder New();
        IScenariosBuilder SetId(string id);
        IScenariosBuilder AddCommands(params IScenarioCommand[] commands);
        IScenariosBuilder SetPriority(UIQueuePriority priority);
        IScenariosBuilder SetScenario(IScenario scenario);
        IScenariosBuilder SetType(ScenariosBuilderType scenariosBuilderType);
        IScenariosBuilder OnStory();
        IScenariosBuilder OutOfLevel();
        IScenariosBuilder OnHud();
        IScenariosBuilder AddConditions(params IScenarioCondition[] conditions);
        IExtendedScenario Build();
    }
}
