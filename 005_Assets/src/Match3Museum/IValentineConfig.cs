namespace Match3Museum
{
    /// <summary>
    /// The Valentine events' music and the story blocks that end them.
    /// </summary>
    public interface IValentineConfig
    {
        string BackgroundMusic { get; }

        string BonusLevelBackgroundMusic { get; }

        string EndingEventBlockName { get; }

        string FinalEventBlockName { get; }
    }
}
