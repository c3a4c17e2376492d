namespace Assets.External.Match3.scripts._api.Celebrations
{
    /// <summary>
    /// Unknown is zero; None is the same value, used where a check means any celebration.
    /// </summary>
    public enum CelebrationType
    {
        Unknown,
        None = Unknown,
        Restoration,
        Valentine,
        Halloween,
        NewYear2019,
        Valentine2019,
        JurassicHall,
        PiggyBank,
    }
}
