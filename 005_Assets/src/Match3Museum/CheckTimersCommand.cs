/*
 * Command that advances the complex timers storage by one tick and then signals completion through
 * OnDone right after the tick returns.
 */
using Assets.External.Match3.scripts._api.Celebrations;
using Common;
using Zenject;

namespace Match3Museum
{
	public class CheckTimersCommand: Command
	{
		private readonly IComplexTimersStorage _complexTimersStorage;
		[Inject]
		public CheckTimersCommand(IComplexTimersStorage complexTimersStorage)
		{
			_complexTimersStorage = complexTimersStorage;
		}

		public override void Do()
		{
			_complexTimersStorage.DoTick();
			OnDone();
		}
	}
}
