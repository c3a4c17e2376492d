/*
 * Deactivates the ad manager registered under a tag, then calls OnDone. Unlike activation it
 * pushes no parameters, so the factory passes only the AdManager tag.
 */
using Assets.scripts._ipml.Ads;
using Match3;

namespace Common
{
	public class DeactivateEventAdManagerCommand : Command
	{
		private readonly IAdsAggregator _adsAggregator;
		private readonly Tag _tag;

		public DeactivateEventAdManagerCommand(IAdsAggregator adsAggregator, Tag tag)
		{
			_adsAggregator = adsAggregator;
			_tag = tag;
		}

		public override void Do()
		{
			_adsAggregator.DeactivateAdManager(_tag);
			OnDone();
		}
	}
}
