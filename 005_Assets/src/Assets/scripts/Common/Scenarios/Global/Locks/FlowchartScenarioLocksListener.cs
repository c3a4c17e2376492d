/*
 * Registers itself with the scenarios locker as a Flowchart-type lock whenever the flowchart
 * leaves its resting state, and removes itself once the flowchart rests again, so queued scenarios
 * wait while a flow runs.
 */
using System;
using Fungus;

namespace Assets.scripts.Common.Scenarios.Global.Locks
{
	public class FlowchartScenarioLocksListener : IFlowchartScenarioLocksListener, IScenarioLock
	{
		private readonly IFlowchart _flowchart;
		private readonly IScenariosLocker _scenariosLocker;

		public FlowchartScenarioLocksListener(IFlowchart flowchart, IScenariosLocker scenariosLocker)
		{
			_flowchart = flowchart;
			_scenariosLocker = scenariosLocker;
			
			_flowchart.RestingStateChanged += HandleRestingStateChanged;
			_flowchart.FlowLaunched += FlowchartOnFlowLaunched;
		}

		private void FlowchartOnFlowLaunched(object sender, EventArgs eventArgs)
		{
			CheckRestingState();
		}

		public void Initialize()
		{
			
		}

		private void HandleRestingStateChanged(object sender, global::Common.EventArgsGeneric<bool> e)
		{
			CheckRestingState();
		}

		/// <summary>
		/// Runs both on flow launch and on each resting-state change; adding again is harmless
		/// because the locker skips a lock it already holds.
		/// </summary>
		private void CheckRestingState()
		{
			if (_flowchart.IsInRestingState())
			{
				_scenariosLocker.RemoveLocker(this);
			}
			else
			{
				_scenariosLocker.AddLocker(this);
			}
		}
		
		public ScenarioLockTypes LockType => ScenarioLockTypes.Flowchart;
	}
}
