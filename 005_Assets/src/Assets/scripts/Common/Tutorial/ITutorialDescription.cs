/*
 * Fixed data for one tutorial: its Tag, its ordered list of scenarios, a text description and its
 * TutorialTypes kind.
 */
using System.Collections.Generic;
using Assets.scripts.Common.Scenarios.Global;
using Common;

namespace Assets.scripts.Common.Tutorial {
	public interface ITutorialDescription {
		Tag Tag { get; }
		List<IExtendedScenario> Scenarios { get; }
		string Description { get; }
		TutorialTypes Type { get; }
	}
}
