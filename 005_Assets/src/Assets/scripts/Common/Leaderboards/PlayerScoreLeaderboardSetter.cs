/*
 * Connects score providers to the leaderboards controller. For each uid that the factory
 * recognises, it creates a controller and subscribes to its ScoreChanged event. On each change it
 * pushes the controller's current score to the leaderboards controller and then raises Changed.
 * Counter and score requests go to the first controller whose LeaderboardUid matches, and an
 * unknown uid gives a no-op or 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using JetBrains.Annotations;

namespace Assets.scripts.Common.Leaderboards
{
    public class PlayerScoreLeaderboardSetter : IPlayerScoreLeaderboardSetter
    {
        public event EventHandler Changed;

        /// <summary>
        /// Controllers are kept in the order of the uids passed in. A repeated uid gives several
        /// controllers, but lookups only ever reach the first one.
        /// </summary>
        private readonly List<IPlayerScoreLeaderboardController> _controllers = new List<IPlayerScoreLeaderboardController>();
        private IPlayerScoreLeaderboardControllersFactory _factory;
        private ILeaderboardsController _leaderboardsController;

        public PlayerScoreLeaderboardSetter([NotNull] string[] uids, 
            [NotNull] IPlayerScoreLeaderboardControllersFactory factory, 
            [NotNull] ILeaderboardsController leaderboardsController)
        {
            _factory = factory;
            _leaderboardsController = leaderboardsController;

            foreach (string uid in uids)
            {
                IPlayerScoreLeaderboardController controller = _factory.CreateLeaderboardController(uid);
                // The factory returns null for an unrecognised uid. Such a uid is skipped without
                // a subscription, and later calls with it return 0 or do nothing.
                if (controller!=null)
                {
                    controller.ScoreChanged += HandleScoreChanged;
                    _controllers.Add(controller);
                }
            }

        }

        /// <summary>
        /// сменил очки лидерборда поставщик, отдаём контроллеру.
        /// </summary>
        private void HandleScoreChanged(object sender, EventArgsGeneric<int> e)
        {
            // Assumes the sender is the controller that raised the event. Any other sender type
            // makes this cast throw InvalidCastException.
            IPlayerScoreLeaderboardController controller = (IPlayerScoreLeaderboardController) sender;
            // The score is read from the controller itself, and the event's argument is not used.
            _leaderboardsController.SetPlayerScore(controller.LeaderboardUid, controller.Score);

            OnChanged();
        }

        /// <summary>
        /// поставить счётчик
        /// </summary>
        public void PushCounter(string uid, string counterName)
        {
            IPlayerScoreLeaderboardController curController = _controllers.FirstOrDefault(c => c.LeaderboardUid == uid);
            if (curController != null)
            {
                curController.PushCounter(counterName);
            }
        }

        /// <summary>
        /// снять счётчик
        /// </summary>
        public int PopCounter(string uid, string counterName)
        {
            IPlayerScoreLeaderboardController curController = _controllers.FirstOrDefault(c => c.LeaderboardUid == uid);
            if (curController != null)
            {
                return curController.PopCounter(counterName);
            }
            // Returning 0 for an unknown uid looks the same as a counter that actually popped 0.
            return 0;
        }

        /// <summary>
        /// Получить очки лидерборду
        /// </summary>
        /// <param name="uid">идентификатор лидерборда</param>
        /// <returns>очки</returns>
        public int GetScore(string uid)
        {
            IPlayerScoreLeaderboardController curController = _controllers.FirstOrDefault(c => c.LeaderboardUid == uid);
            if (curController != null)
            {
                return curController.Score;
            }
            return 0;
        }

        protected virtual void OnChanged()
        {
            var handler = Changed;
            handler?.Invoke(this, EventArgs.Empty);
        }
    }
}
