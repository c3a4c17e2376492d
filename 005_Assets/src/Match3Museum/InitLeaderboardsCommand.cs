/*
 * Startup step that requests an update for the "leaderboard" key and reports completion at once.
 * The result of UpdateLeaderboardAsync is neither awaited nor observed here.
 */
using Assets.scripts.Common.Leaderboards;
using Common;
using Zenject;

namespace Match3Museum
{
    public class InitLeaderboardsCommand : Command
    {
        private readonly ILeaderboardsController _leaderboardsController;

        [Inject]
        public InitLeaderboardsCommand(ILeaderboardsController leaderboardsController)
        {
            _leaderboardsController = leaderboardsController;
        }

        public override void Do()
        {
            _leaderboardsController.UpdateLeaderboardAsync("leaderboard");
            OnDone();
        }
    }
}
