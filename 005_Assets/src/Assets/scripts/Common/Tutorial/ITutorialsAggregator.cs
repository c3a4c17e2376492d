/*
 * A registry of tutorials. Descriptions are added, and tutorials are then removed, reset, run or
 * stopped by their Tag. TutorialStep forwards each step together with its tutorial, its scenario
 * and its index.
 */
using System;
using Assets.scripts.Common.Scenarios.Global;
using Common;

namespace Assets.scripts.Common.Tutorial {
	public interface ITutorialsAggregator {
		event EventHandler<EventArgsGeneric<ITutorial, IScenario, int>> TutorialStep;

		void AddTutorial(ITutorialDescription tutorialDescription);
		void RemoveTutorial(Tag tutorialId);
		void ResetTutorial(Tag tutorialId);
		void RunTutorial(Tag tutorialId);
		void StopTutorial(Tag tutorialId);
	}
}
