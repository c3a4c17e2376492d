/*
 * Runs the tutorial registered under a tag through the tutorials aggregator, then calls OnDone.
 * DeactivateTutorialCommand stops that same tag and ResetTutorialCommand resets it.
 */
using Assets.scripts.Common.Tutorial;
using Match3;

namespace Common
{
	public class ActivateTutorialCommand : Command
	{
		private readonly ITutorialsAggregator _tutorialsAggregator;
		private readonly Tag _tag;

		public ActivateTutorialCommand(ITutorialsAggregator tutorialsAggregator, Tag tag)
		{
			_tutorialsAggregator = tutorialsAggregator;
			_tag = tag;
		}

		public override void Do()
		{
			_tutorialsAggregator.RunTutorial(_tag);
			OnDone();
		}
	}
}
