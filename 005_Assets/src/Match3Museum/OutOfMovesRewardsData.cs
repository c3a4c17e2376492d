namespace Match3Museum
{
    /// <summary>
    /// Rewards offered for a level lost by running out of moves.
    /// </summary>
    public class OutOfMovesRewardsData
    {
    }
}
