/*
 * A composite scenario for one celebration that lists two steps: loading the celebration's
 * resources, then starting or continuing it. Its id includes the celebration type.
 */
namespace Common.Scenarios.Global.Scenarios
{
	using System.Collections.Generic;
	using Assets.External.Match3.scripts._api.Celebrations;
	using Assets.scripts.Common.Scenarios.Global;
	using Commands;

	public class StartCelebrationScenario : global::Assets.scripts.Common.Scenarios.Global.CompositeScenario
	{
		public StartCelebrationScenario(IPoolManager poolManager, ICelebration celebration) :
			base(new ScenarioId(string.Format("start_celebration_{0}", celebration.CelebrationType)),
				new List<IScenarioCommand>
				{
					poolManager.Create<PrepareResourcesForCelebrationScenarioCommand>(celebration),
					poolManager.Create<StartCelebrationScenarioCommand>(celebration)
				})
		{
		}
	}
}
