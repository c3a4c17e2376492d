/*
 * Assembles an IExtendedScenario through chained calls. The setters record an id, commands, a
 * priority, conditions, a type or a ready-made scenario, and Build wraps these into a scenario
 * plus one combined condition and the priority. One instance keeps its lists between builds, so
 * New must be called before each new scenario; otherwise commands and conditions from the previous
 * build are carried over.
 */
using System.Collections.Generic;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Scenarios.Global.Priority;
using Assets.scripts.Common.States.Narrative;
using Common;

namespace Assets.scripts.Common.Scenarios.Global.Builder
{
	public class ScenariosBuilder : IScenariosBuilder
	{
		private readonly IPoolManager _poolManager;
		
		private string _id;
		private IScenario _customScenario;
		private ScenariosBuilderType _scenariosBuilderType;

		/// <summary>
		/// Build copies this list, so clearing it in a later New does not change a scenario already
		/// built.
		/// </summary>
		private readonly List<IScenarioCommand> _scenarioCommands = new List<IScenarioCommand>();
		private ScenarioPriority _priority = ScenarioPriority.Default;
		private readonly List<IScenarioCondition> _scenarioConditions = new List<IScenarioCondition>();

		public ScenariosBuilder(IPoolManager poolManager)
		{
			_poolManager = poolManager;
		}

		/// <summary>
		/// Resets ids, commands, priority, conditions and the custom scenario, but leaves the
		/// builder type from the previous build in place.
		/// </summary>
		public IScenariosBuilder New()
		{
			_id = string.Empty;
			_customScenario = null;
			_scenarioCommands.Clear();
			_priority = ScenarioPriority.Default;
			_scenarioConditions.Clear();
			return this;
		}

		public IScenariosBuilder SetId(string id)
		{
			_id = id;
			return this;
		}

		public IScenariosBuilder AddCommands(params IScenarioCommand[] commands)
		{
			_scenarioCommands.AddRange(commands);
			return this;
		}

		public IScenariosBuilder SetPriority(UIQueuePriority priority)
		{
			_priority = new ScenarioPriority(priority);
			return this;
		}

		public IScenariosBuilder SetScenario(IScenario scenario)
		{
			_customScenario = scenario;
			return this;
		}

		public IScenariosBuilder SetType(ScenariosBuilderType scenariosBuilderType)
		{
			_scenariosBuilderType = scenariosBuilderType;
			return this;
		}

		public IScenariosBuilder OnStory()
		{
			// These three shortcuts create their conditions through the pool manager with a fixed
			// argument and append them, so calling one twice adds two conditions.
			_scenarioConditions.Add(_poolManager.Create<Conditions.NarrativeStateCondition>(NarrativeStateTypes.Story));
			return this;
		}

		public IScenariosBuilder OutOfLevel()
		{
			_scenarioConditions.Add(_poolManager.Create<NoLoadingLevelCondition>());
			return this;
		}

		public IScenariosBuilder OnHud()
		{
			_scenarioConditions.Add(_poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD));
			return this;
		}

		public IScenariosBuilder AddConditions(params IScenarioCondition[] conditions)
		{
			_scenarioConditions.AddRange(conditions);
			return this;
		}

		public IExtendedScenario Build()
		{
			// A scenario given through SetScenario takes precedence, and the builder's id and
			// commands are then ignored; conditions and priority still apply to it.
			IScenario scenario = _customScenario;
			if (scenario == null)
			{
				if (_scenariosBuilderType == ScenariosBuilderType.CompositeTutorial)
				{
					scenario = new TutorialCompositeScenario(new ScenarioId(_id), new List<IScenarioCommand>(_scenarioCommands), ScenarioHashtag.None);			
				}
				else
				{
					scenario = new CompositeScenario(new ScenarioId(_id), new List<IScenarioCommand>(_scenarioCommands), ScenarioHashtag.None);
				}
			}
			// All conditions are merged into a single MultiplePopupCondition over a copy of the
			// list; with no conditions added it receives an empty list.
			return new ExtendedScenario(scenario, new MultiplePopupCondition(new List<IScenarioCondition>(_scenarioConditions)), _priority);
		}
	}
}
