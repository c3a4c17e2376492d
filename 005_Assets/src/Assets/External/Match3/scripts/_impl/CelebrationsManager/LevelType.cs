namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{
    /// <summary>
    /// Level kinds a bonus config gives a currency pack for.
    /// </summary>
    public enum LevelType
    {
        USUAL,
        HARD,
        Main,
        MainHard,
        Event,
        EventHard
    }
}
