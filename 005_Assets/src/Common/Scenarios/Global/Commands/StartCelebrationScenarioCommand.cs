/*
 * A scenario step that starts or continues its celebration and finishes in the same Execute call,
 * without waiting for anything.
 */
namespace Common.Scenarios.Global.Commands
{
	using Assets.External.Match3.scripts._api.Celebrations;
	using Assets.scripts.Common.Scenarios.Global;

	public class StartCelebrationScenarioCommand : AbstractBaseScenarioCommand
	{
		private readonly ICelebration _celebration;

		public StartCelebrationScenarioCommand(ICelebration celebration)
		{
			_celebration = celebration;
		}

		public override void Execute()
		{
			_celebration.StartOrContinue();
			Finish();
		}
	}
}
