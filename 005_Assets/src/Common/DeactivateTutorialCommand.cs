/*
 * Stops the tutorial registered under a tag through the tutorials aggregator, then calls OnDone.
 * The factory issues it in the last-call and ending states.
 */
using Assets.scripts.Common.Tutorial;
using Match3;

namespace Common
{
	public class DeactivateTutorialCommand : Command
	{
		private readonly ITutorialsAggregator _tutorialsAggregator;
		private readonly Tag _tag;

		public DeactivateTutorialCommand(ITutorialsAggregator tutorialsAggregator, Tag tag)
		{
			_tutorialsAggregator = tutorialsAggregator;
			_tag = tag;
		}

		public override void Do()
		{
			_tutorialsAggregator.StopTutorial(_tag);
			OnDone();
		}
	}
}
