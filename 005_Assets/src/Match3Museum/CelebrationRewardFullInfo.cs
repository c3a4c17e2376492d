using Match3;

namespace Match3Museum
{
    /// <summary>
    /// A celebration reward together with the progress needed to reach it.
    /// </summary>
    public class CelebrationRewardFullInfo
    {
        public CelebrationRewardFullInfo(CelebrationRewardInfo celebrationRewardInfo, int neededAmount)
        {
            CelebrationRewardInfo = celebrationRewardInfo;
            NeededAmount = neededAmount;
        }

        public CelebrationRewardInfo CelebrationRewardInfo { get; private set; }

        public int NeededAmount { get; private set; }
    }
}
