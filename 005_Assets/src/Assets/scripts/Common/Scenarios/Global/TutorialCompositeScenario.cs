/*
 * Composite scenario that reports itself as a tutorial with hashtag priority 1. It passes its id,
 * commands and hashtags unchanged to the base, and the consumable hashtag list defaults to null.
 */
using System.Collections.Generic;

namespace Assets.scripts.Common.Scenarios.Global
{
    public class TutorialCompositeScenario : CompositeScenario
    {
        public TutorialCompositeScenario(ScenarioId id, List<IScenarioCommand> commands, ScenarioHashtag scenarioHashtag =  ScenarioHashtag.None, List<ScenarioHashtag> consumableScenarioHashtagList = null) : base(id, commands, scenarioHashtag, consumableScenarioHashtagList)
        {
        }

        public override ScenarioType ScenarioType => ScenarioType.Tutorial;

        public override int HashtagPriority => 1;
    }
}
