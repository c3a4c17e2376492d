/*
 * Keeps a fixed list of scenario groups, here one pairing the Jurassic Hall celebration start with
 * its tutorial, and returns the first group whose ids contain a given id, or null when none does.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.External.Match3.scripts._api.Celebrations;

namespace Common.Scenarios.Global.Sorting.Groups
{
	public class ScenarioGroupsHolder : IScenarioGroupsHolder
	{
		private readonly List<ScenariosGroup> _groups;

		public ScenarioGroupsHolder()
		{
			_groups = new List<ScenariosGroup>
			{
				new ScenariosGroup(new List<Assets.scripts.Common.Scenarios.Global.ScenarioId>
				{
					new Assets.scripts.Common.Scenarios.Global.ScenarioId($"start_celebration_{CelebrationType.JurassicHall}"),
					new Assets.scripts.Common.Scenarios.Global.ScenarioId("jurassic_hall_2018_tutorial")
				}),
			};
		}

		public ScenariosGroup FindGroundForId(Assets.scripts.Common.Scenarios.Global.ScenarioId id)
		{
			return _groups.FirstOrDefault(g => g.ScenarioIds.Contains(id));
		}
	}
}
