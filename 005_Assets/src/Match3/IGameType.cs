namespace Match3
{
    /// <summary>
    /// How a level runs out: its turns (GameTypeNumberOfTurns) or its time in seconds (GameTypeTime),
    /// the level config's Amount.
    /// </summary>
    public interface IGameType
    {
    }
}
