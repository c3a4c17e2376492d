/*
 * Wraps a single ShowWindowScenarioCommand, taken from the pool manager with the window type,
 * arguments and modal flag, in a visual composite scenario.
 */
using System.Collections.Generic;
using Assets.scripts.Common.Scenarios.Global.Commands;
using Common;

namespace Assets.scripts.Common.Scenarios.Global.Scenarios
{
    public class ShowWindowScenario : CompositeScenario
    {
        public ShowWindowScenario(IPoolManager poolManager, LogicAtomWindow type, Dictionary<TypeOfParam, object> args,
            bool isModal, ScenarioHashtag scenarioHashtag = ScenarioHashtag.None,
            List<ScenarioHashtag> consumableScenarioHashtagList = null) : base(
            GetScenarioId(type),
            new List<IScenarioCommand>
            {
                poolManager.Create<ShowWindowScenarioCommand>(type, args, isModal)
            },
            scenarioHashtag, consumableScenarioHashtagList)
        {
        }

        /// <summary>
        /// The id is "show_window_" followed by the enum value's name, so every scenario for the
        /// same window type shares one id.
        /// </summary>
        public static ScenarioId GetScenarioId(LogicAtomWindow type)
        {
            return new ScenarioId("show_window_" + type);
        }

        public override ScenarioType ScenarioType => ScenarioType.Visual;
    }
}
