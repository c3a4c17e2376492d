/*
 * Asks the celebration rewards manager to deactivate the rewards of the celebration described by
 * the stored CelebrationTypeInfo. It then calls OnDone synchronously, so completion does not wait
 * for any later event.
 */
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Match3Museum;

namespace Common
{
    public class DeactivateCelebrationRewardsCommand : Command
    {
        private readonly ICelebrationRewardsManager _celebrationRewardsManager;
        private readonly CelebrationTypeInfo _celebrationTypeInfo;

        public DeactivateCelebrationRewardsCommand(ICelebrationRewardsManager celebrationRewardsManager, CelebrationTypeInfo celebrationTypeInfo)
        {
            _celebrationRewardsManager = celebrationRewardsManager;
            _celebrationTypeInfo = celebrationTypeInfo;
        }

        public override void Do()
        {
            _celebrationRewardsManager.DeactivateRewards(_celebrationTypeInfo);
            OnDone();
        }
    }
}
