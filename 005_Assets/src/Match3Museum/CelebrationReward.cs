namespace Match3Museum
{
    /// <summary>
    /// One reward of a running event: whether its progress is reached and whether it was given.
    /// </summary>
    public class CelebrationReward
    {
        public CelebrationReward(CelebrationRewardFullInfo info)
        {
            Info = info;
        }

        public CelebrationRewardFullInfo Info { get; private set; }
        public bool CanTakeReward { get; set; }
        public bool IsTaken { get; set; }
    }
}
