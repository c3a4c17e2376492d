namespace Match3Museum
{
    /// <summary>
    /// Names a celebration reward item; no member is named in code.
    /// </summary>
    public enum CelebrationRewardItemName
    {
    }
}
