/*
 * Declares a window initialised with a list of CelebrationRewardFullInfo.
 */
using System.Collections.Generic;

namespace Match3Museum
{
    public interface IHalloweenWindow
    {
        void Init(List<CelebrationRewardFullInfo> rewardInfoList);
    }
}
