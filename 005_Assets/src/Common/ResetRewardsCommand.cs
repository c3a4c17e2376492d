/*
 * Resets the rewards the celebration rewards manager holds for one celebration type, then calls
 * OnDone. The factory issues it in the reset state and uses DeactivateCelebrationRewardsCommand at
 * ending.
 */
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Match3;
using Match3Museum;

namespace Common
{
	public class ResetRewardsCommand : Command
	{
		private readonly ICelebrationRewardsManager _celebrationRewardsManager;
		private readonly CelebrationTypeInfo _celebrationTypeInfo;

		public ResetRewardsCommand(ICelebrationRewardsManager celebrationRewardsManager,
			CelebrationTypeInfo celebrationTypeInfo)
		{
			_celebrationRewardsManager = celebrationRewardsManager;
			_celebrationTypeInfo = celebrationTypeInfo;
		}
		
		public override void Do()
		{
			_celebrationRewardsManager.ResetRewards(_celebrationTypeInfo);
			OnDone();
		}
	}
}
