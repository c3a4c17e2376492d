/*
 * Creates a player score leaderboard controller for a given uid.
 */
namespace Assets.scripts.Common.Leaderboards
{
    public interface IPlayerScoreLeaderboardControllersFactory
    {
        IPlayerScoreLeaderboardController CreateLeaderboardController(string uid);
    }
}
