/*
 * Pauses the flowchart when the locker reports the Flowchart lock type as locked and resumes it
 * when that type is released, ignoring every other lock type; the constructor makes the
 * subscription, so Initialize has nothing to do.
 */
using Common;
using Fungus;

namespace Assets.scripts.Common.Scenarios.Global.Locks
{
	public class FlowchartPauseManager : IFlowchartPauseManager
	{
		private readonly IFlowchart _flowchart;

		public FlowchartPauseManager(IFlowchart flowchart, IScenariosLocker scenariosLocker)
		{
			_flowchart = flowchart;
			scenariosLocker.LockedStateChanged += HandleScenarioLockedStateChanged;
		}

		public void Initialize()
		{
		
		}

		private void HandleScenarioLockedStateChanged(object sender, EventArgsGeneric<ScenarioLockTypes, bool> e)
		{
			if (e.SomeFirstObject != ScenarioLockTypes.Flowchart)
			{
				return;
			}

			if (e.SomeSecondObject)
			{
				_flowchart.Pause();
			}
			else
			{
				_flowchart.Continue();
			}
		}
	}
}
