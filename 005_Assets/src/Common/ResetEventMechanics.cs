/*
 * Calls Reset on the activated mechanics instance, then OnDone. The factory issues it in its reset
 * state.
 */
using Match3Museum;

namespace Common
{
	public class ResetEventMechanics : Command
	{
		private readonly IActivatedM3Mechanics _eventMechanics;

		public ResetEventMechanics(IActivatedM3Mechanics eventMechanics)
		{
			_eventMechanics = eventMechanics;
		}

		public override void Do()
		{
			_eventMechanics.Reset();
			OnDone();
		}
	}
}
