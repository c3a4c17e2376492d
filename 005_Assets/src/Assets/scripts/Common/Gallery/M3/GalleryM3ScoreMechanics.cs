/*
 * Turns a won match-3 game played from the gallery into a gallery result, using the prize the
 * score helper calculated when that game started. Enable subscribes to the level manager's start
 * and before-finish events, registers the gallery give-up item with the out-of-moves helper and
 * enables the helper; Disable undoes each of these. At start the current floor and that floor's
 * player level are captured, so the result is booked against the values in effect when the game
 * began. At finish the helper's score type decides whether the prize becomes a floor result, a
 * common result or an extra pass.
 */
using Assets.scripts.Common.Leaderboards;
using Common;
using Match3;
using Match3Museum;
using UnityEngine;

namespace Assets.scripts.Common.Gallery.M3
{
    public class GalleryM3ScoreMechanics : IGalleryM3ScoreMechanics
    {
        private readonly IOutOfMovesHelper _outOfMovesHelper;
        private readonly IMatch3LevelManager _match3LevelManager;
        private readonly IGalleryLevelResults _galleryLevelResults;
        private readonly ILevelLosingStreakManager _levelLosingStreakManager;
        private readonly ILevelDownloadingManager _levelDownloadingManager;
        private readonly IGalleryFloorHolder _floorHolder;
        private readonly IGalleryLevelsController _levelsController;
        private readonly ILevelInfoHolder _levelInfoHolder;
        /// <summary>
        /// Set on each meta game start and read when that game finishes; before the first start
        /// both are 0.
        /// </summary>
        private int _currentFloor;
        private int _currentLevel;

        private readonly IGalleryScoreMechanicsHelper _mechanicsHelper;

        public GalleryM3ScoreMechanics(IOutOfMovesHelper outOfMovesHelper, IMatch3LevelManager match3LevelManager,
            IGalleryLevelResults galleryLevelResults, ILevelLosingStreakManager levelLosingStreakManager,
            ILevelDownloadingManager levelDownloadingManager, IGalleryFloorHolder floorHolder,
            IGalleryLevelsController levelsController, ILevelInfoHolder levelInfoHolder,
            IGalleryScoreMechanicsHelper mechanicsHelper)
        {
            _outOfMovesHelper = outOfMovesHelper;
            _match3LevelManager = match3LevelManager;
            _galleryLevelResults = galleryLevelResults;
            _levelLosingStreakManager = levelLosingStreakManager;
            _levelDownloadingManager = levelDownloadingManager;
            _floorHolder = floorHolder;
            _levelsController = levelsController;
            _levelInfoHolder = levelInfoHolder;
            _mechanicsHelper = mechanicsHelper;
        }

        public void Enable()
        {
            _match3LevelManager.MetaGameStarted += HandleMetaGameStarted;
            _match3LevelManager.BeforeMetaGameFinished += HandleMetaGameFinished;
            _outOfMovesHelper.AddExternalGiveUpItem(DontGiveUpType.Gallery);
            _mechanicsHelper.Enable();
        }

        private void HandleMetaGameStarted(object sender, System.EventArgs e)
        {
            _currentFloor = _floorHolder.CurrentFloor;
            _currentLevel = _levelsController.GetDataByFloor(_currentFloor).PlayerLevel;
            // This must run at start so CurrentPrize and ScoreType describe the game being played.
            // If the helper is disabled, the prize becomes 0 and the finish handler records
            // nothing.
            _mechanicsHelper.CalculatePrize();
        }

        private void HandleMetaGameFinished(object sender, EventArgsGeneric<GameResultType, bool> e)
        {
            // Only wins count; every other result leaves gallery results untouched.
            if (e.SomeFirstObject != GameResultType.Win)
            {
                return;
            }

            if (_mechanicsHelper.CurrentPrize <= 0)
            {
                return;
            }

            switch (_mechanicsHelper.ScoreType)
            {
                case GalleryScoreTypes.Floor:
                    // A floor result stores the prize under the floor and level captured at start,
                    // not under their current values.
                    _galleryLevelResults.SetResult(_currentFloor, _currentLevel, _mechanicsHelper.CurrentPrize);
                    break;
                case GalleryScoreTypes.Common:
                    _galleryLevelResults.AddCommonResult(_mechanicsHelper.CurrentPrize);

                    break;
                case GalleryScoreTypes.Extra:
                    // An extra pass records only the floor and ignores the prize amount. The
                    // Unknown score type matches no case and records nothing.
                    _galleryLevelResults.AddExtraPass(_currentFloor);

                    break;
            }
        }

        public void Disable()
        {
            _match3LevelManager.MetaGameStarted -= HandleMetaGameStarted;
            _match3LevelManager.BeforeMetaGameFinished -= HandleMetaGameFinished;
            _outOfMovesHelper.RemoveExternalGiveUpItem(DontGiveUpType.Gallery);
            _mechanicsHelper.Disable();
        }
    }
}
