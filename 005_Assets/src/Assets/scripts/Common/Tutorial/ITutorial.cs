/*
 * A tutorial run: Start takes an optional step index that defaults to 0, Step reports a scenario
 * and its index, and Stop and Finished close the run.
 */
using System;
using Assets.scripts.Common.Scenarios.Global;
using Common;

namespace Assets.scripts.Common.Tutorial {
	public interface ITutorial {
		event EventHandler<EventArgsGeneric<IScenario, int>> Step;
		event EventHandler Finished;

		ITutorialDescription Description { get; }

		void Start(int index = 0);
		void Stop();
	}
}
