/*
 * Holds a tutorial's tag, type, scenario list and description, all set once in the constructor.
 * The description is empty when omitted.
 */
using System.Collections.Generic;
using Assets.scripts.Common.Scenarios.Global;
using Common;

namespace Assets.scripts.Common.Tutorial
{
	public class TutorialDescription : ITutorialDescription
	{
		public TutorialDescription(Tag tag, TutorialTypes type, List<IExtendedScenario> scenarios, string description = "")
		{
			Tag = tag;
			Description = description;
			Type = type;
			// The list is stored as passed, so changes the caller makes to it later show through
			// Scenarios.
			Scenarios = scenarios;
		}

		public Tag Tag { get; private set; }
		public string Description { get; private set; }
		public TutorialTypes Type { get; private set; }
		public List<IExtendedScenario> Scenarios { get; private set; }
	}
}
