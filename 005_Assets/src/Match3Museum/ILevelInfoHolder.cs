namespace Match3Museum
{
    public interface ILevelInfoHolder
    {
        string LevelName { get; }

        int GetLevelNumber();
    }
}
