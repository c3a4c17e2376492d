namespace Match3Museum
{
    /// <summary>
    /// The story's chapters: the levels (quests) of each chain and chapter, with their stages.
    /// </summary>
    public interface IProgressConfig
    {
        /// <summary>
        /// The level of the given objective type, or null when no chapter lists it.
        /// </summary>
        LevelProgressInfo GetLevelProgressInfo(string objectiveType);

        LevelProgressInfo[] GetLevelsInfoByChapter(StoryChainType chainType, int chapter);

        LevelProgressInfo[] GetAllQuests();
    }
}
