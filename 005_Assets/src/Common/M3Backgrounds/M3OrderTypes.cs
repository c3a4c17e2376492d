namespace Common.M3Backgrounds
{
    /// <summary>
    /// Priorities of the match-3 backgrounds, on one scale with M3BackgroundImpactUnitType: the
    /// highest one shows.
    /// </summary>
    public enum M3OrderTypes
    {
        Gallery = 1,
        Story = 2
    }
}
