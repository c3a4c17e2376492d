/*
 * Reads a raw parameter dictionary from the params storage under a second tag and pushes it into
 * the ad manager under the first tag. It then activates that manager and calls OnDone.
 */
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts._ipml.Ads;
using Match3;

namespace Common
{
	public class ActivateEventAdManagerCommand : Command
	{
		private readonly IAdsAggregator _adsAggregator;
		private readonly IParamsStorage _paramsStorage;
		private readonly Tag _tag;
		private readonly Tag _paramsTag;

		public ActivateEventAdManagerCommand(IAdsAggregator adsAggregator, IParamsStorage paramsStorage, Tag tag, Tag paramsTag)
		{
			_adsAggregator = adsAggregator;
			_paramsStorage = paramsStorage;
			_tag = tag;
			_paramsTag = paramsTag;
		}

		public override void Do()
		{
			// The update comes before activation, so the manager is switched on with these
			// parameters already applied.
			_adsAggregator.UpdateAdManager(_tag, _paramsStorage.GetParams(_paramsTag).GetRawDictionary());
			_adsAggregator.ActivateAdManager(_tag);
			OnDone();
		}
	}
}
