/*
 * Runs the shared success-game-while-event check with the celebration type fixed to JurassicHall,
 * and passes the celebrations manager, player progress and check data through unchanged.
 */
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts.Common.States;

namespace Match3Museum {
    public class WasSuccessGameWhileJurassicHallEventCheck : WasSuccessGameWhileEventCheck {
        public WasSuccessGameWhileJurassicHallEventCheck(IImprovedCelebrationsManager celebrationsManager, IPlayerProgress playerProgress, CheckData checkData)
            : base(celebrationsManager, playerProgress, checkData, CelebrationType.JurassicHall) {
        }
    }
}
