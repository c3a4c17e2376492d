namespace Common.M3Backgrounds
{
    /// <summary>
    /// Priorities of the default and the event backgrounds: an event's background covers the story
    /// and gallery ones.
    /// </summary>
    public enum M3BackgroundImpactUnitType
    {
        Default = 0,
        Celebrations = M3OrderTypes.Story + 1
    }
}
