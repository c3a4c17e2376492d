namespace Assets.scripts.Common.Leaderboards
{
    /// <summary>
    /// Adds the player's reward for the last league played once the leaderboards change.
    /// </summary>
    public interface ILeaderboardPlayerRewardsController
    {
    }
}
