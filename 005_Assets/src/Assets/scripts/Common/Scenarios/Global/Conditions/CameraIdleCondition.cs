/*
 * Condition that holds while the camera mover is not moving. CanExecute is recomputed whenever the
 * mover raises Moved or Launched.
 */
using System;
using JetBrains.Annotations;
using Match3Museum;

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
	[UsedImplicitly]
	public class CameraIdleCondition : ScenarioCondition
	{
		private readonly ICameraMover _cameraMover;
		public CameraIdleCondition(ICameraMover cameraMover)
		{
			_cameraMover = cameraMover;
		}

		public override void StartListen()
		{
			// Both events share one handler that rereads IsMoving. The handlers are attached
			// before the base StartListen.
			_cameraMover.Moved += HandleRestingStateChanged;
			_cameraMover.Launched += HandleRestingStateChanged;
			base.StartListen();
		}

		public override void StopListen()
		{
			base.StopListen();
			_cameraMover.Moved -= HandleRestingStateChanged;
			_cameraMover.Launched -= HandleRestingStateChanged;
		}

		protected override void CheckExecuteStatus()
		{
			CanExecute = !_cameraMover.IsMoving;
		}

		private void HandleRestingStateChanged(object sender, EventArgs e)
		{
			CheckExecuteStatus();
		}
	}
}
