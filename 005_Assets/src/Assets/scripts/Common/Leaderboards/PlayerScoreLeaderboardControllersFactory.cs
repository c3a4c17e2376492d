/*
 * Maps a leaderboard uid to the score controller that feeds it, creating the controller through
 * the pool manager with the uid as its argument.
 */
using Common;
using JetBrains.Annotations;

namespace Assets.scripts.Common.Leaderboards
{
    public class PlayerScoreLeaderboardControllersFactory : IPlayerScoreLeaderboardControllersFactory
    {
        private readonly IPoolManager _poolManager;

        public PlayerScoreLeaderboardControllersFactory([NotNull] IPoolManager poolManager)
        {
            _poolManager = poolManager;
        }

        /// <summary>
        /// создать контроллер лидерборда очков
        /// </summary>
        /// <param name="uid">идентификатор лидерборда</param>
        /// <returns>созданный контроллер</returns>
        public IPlayerScoreLeaderboardController CreateLeaderboardController(string uid)
        {
            // "leaderboard" is the only uid handled here. Any other uid falls through to the null
            // return.
            switch (uid)
            {
                //поставщик результатов — игровой процесс в галерее
                case "leaderboard":
                {
                    return _poolManager.Create<GalleryPlayerScoreLeaderboardController>(uid);
                }
            }
            // PlayerScoreLeaderboardSetter relies on this null to skip uids it does not recognise.
            return null;
        }
    }
}
