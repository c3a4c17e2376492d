using System;
using System.Collections.Generic;
using Assets.External.Match3.scripts._impl.CelebrationsManager;

namespace Match3Museum
{
    /// <summary>
    /// The rewards of the running events: each is given once its event's progress reaches the
    /// amount it needs.
    /// </summary>
    public interface ICelebrationRewardsManager
    {
        event EventHandler RewardsReceived;
        event EventHandler RewardsUpdated;

        void ActivateRewards(CelebrationTypeInfo celebrationTypeInfo, List<CelebrationRewardFullInfo> rewards);
        void DeactivateRewards(CelebrationTypeInfo celebrationTypeInfo);
        void ResetRewards(CelebrationTypeInfo celebrationTypeInfo);
        List<CelebrationRewardFullInfo> GetRewardFullInfoList(CelebrationTypeInfo celebrationTypeInfo);
        List<CelebrationReward> GetRewardListForCelebrationTypeInfo(CelebrationTypeInfo celebrationTypeInfo);
    }
}
