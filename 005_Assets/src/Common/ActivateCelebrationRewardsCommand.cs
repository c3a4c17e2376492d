/*
 * Looks up the reward items for one celebration type in the events reward config and hands the
 * type and the items to the rewards manager to activate, then calls OnDone.
 */
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Match3;
using Match3Museum;

namespace Common
{
	public class ActivateCelebrationRewardsCommand : Command
	{
		private readonly ICelebrationRewardsManager _celebrationRewardsManager;
		private readonly IEventsRewardConfig _eventsRewardConfig;
		private readonly CelebrationTypeInfo _celebrationTypeInfo;

		public ActivateCelebrationRewardsCommand(ICelebrationRewardsManager celebrationRewardsManager, IEventsRewardConfig eventsRewardConfig, CelebrationTypeInfo celebrationTypeInfo)
		{
			_celebrationRewardsManager = celebrationRewardsManager;
			_eventsRewardConfig = eventsRewardConfig;
			_celebrationTypeInfo = celebrationTypeInfo;
		}

		public override void Do()
		{
			// The config lookup runs when Do runs, not at construction, so the items come from the
			// config as it stands at execution.
			_celebrationRewardsManager.ActivateRewards(_celebrationTypeInfo, _eventsRewardConfig.GetRewardItems(_celebrationTypeInfo));
			OnDone();
		}
	}
}
