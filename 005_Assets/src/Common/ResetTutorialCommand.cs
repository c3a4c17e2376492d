/*
 * Resets the tutorial registered under a tag through the tutorials aggregator, then calls OnDone.
 * The factory issues it in the reset state with the Tutorial tag.
 */
using Assets.scripts.Common.Tutorial;
using Match3;

namespace Common
{
	public class ResetTutorialCommand : Command
	{
		private readonly ITutorialsAggregator _tutorialsAggregator;
		private readonly Tag _tag;

		public ResetTutorialCommand(ITutorialsAggregator tutorialsAggregator, Tag tag)
		{
			_tutorialsAggregator = tutorialsAggregator;
			_tag = tag;
		}

		public override void Do()
		{
			_tutorialsAggregator.ResetTutorial(_tag);
			OnDone();
		}
	}
}
