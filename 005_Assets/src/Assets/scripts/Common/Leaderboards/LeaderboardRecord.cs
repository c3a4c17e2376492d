namespace Assets.scripts.Common.Leaderboards
{
    /// <summary>
    /// One row of a leaderboard table.
    /// </summary>
    public class LeaderboardRecord
    {
        public bool IsPlayer { get; set; }

        public string Name { get; set; }

        public int Score { get; set; }
    }
}
