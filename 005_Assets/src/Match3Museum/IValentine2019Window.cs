/*
 * Valentine 2019 window contract, initialized from a list of celebration reward infos.
 */
using System.Collections.Generic;

namespace Match3Museum
{
    public interface IValentine2019Window
    {
        void Init(List<CelebrationRewardFullInfo> rewardInfoList);
    }
}
