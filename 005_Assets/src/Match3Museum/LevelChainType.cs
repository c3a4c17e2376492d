namespace Match3Museum
{
    /// <summary>
    /// None is 0, a level that belongs to no chain.
    /// </summary>
    public enum LevelChainType
    {
        None = 0,
        Main,
        Random,
        BonusValentine,
        BonusDino,
        GalleryCompleteRandom
    }
}
