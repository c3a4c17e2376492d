/*
 * Enables the activated mechanics when built with true and disables them when built with false,
 * then calls OnDone. It never calls Reset, which ResetEventMechanics does.
 */
using Match3Museum;

namespace Common
{
	public class SetEventMechanicsState : Command
	{
		private readonly IActivatedM3Mechanics _eventMechanics;
		private readonly bool _state;

		public SetEventMechanicsState(IActivatedM3Mechanics eventMechanics, bool state)
		{
			_eventMechanics = eventMechanics;
			_state = state;
		}

		public override void Do()
		{
			if (_state)
			{
				_eventMechanics.Enable();
			}
			else
			{
				_eventMechanics.Disable();
			}
			
			OnDone();
		}
	}
}
