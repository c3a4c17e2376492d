/*
 * Leaderboard score for the gallery, rebuilt from scratch whenever floor progress, pictures,
 * pieces or level results change. The constructor subscribes to these four events and Dispose
 * unsubscribes from them. Each rebuild walks every floor and adds points for completion, finished
 * objectives, room pictures and pieces, and capped level results. It then adds the common result
 * and assigns Score, which raises ScoreChanged only if the total differs.
 */
using System;
using System.Collections.Generic;
using Assets.scripts.Common.Gallery;
using Assets.scripts.Common.Gallery.Configs;
using Common;
using Match3Museum;
using UnityEngine;

namespace Assets.scripts.Common.Leaderboards
{
    public class GalleryPlayerScoreLeaderboardController : BasePlayerScoreLeaderboardController
    {
        private readonly IPlayerGalleryPicturesController _galleryPicturesController;
        private readonly IFloorsProgress _floorsProgress;
        private readonly IGalleryConfig _galleryConfig;
        private readonly IObjectivesManager _objectivesManager;
        private readonly IGalleryObjectivesConfig _galleryObjectivesConfig;
        private readonly IGalleryLevelResults _galleryLevelResults;

        public GalleryPlayerScoreLeaderboardController(string leaderboardUid, 
            IPlayerGalleryPicturesController picturesController, 
            IFloorsProgress floorsProgress, 
            IGalleryConfig galleryConfig,
            IGalleryObjectivesConfig galleryObjectivesConfig,
            IObjectivesManager objectivesManager,
            IGalleryLevelResults galleryLevelResults) : base(leaderboardUid)
        {
            _galleryPicturesController = picturesController;
            _floorsProgress = floorsProgress;
            // UpdateScore is not called here, so Score stays 0 until the first of these events
            // fires.
            _floorsProgress.FloorProgressChanged += HandleFloorProgressChanged;
            _galleryConfig = galleryConfig;
            _galleryObjectivesConfig = galleryObjectivesConfig;
            _objectivesManager = objectivesManager;
            _galleryLevelResults = galleryLevelResults;
            _galleryPicturesController.PieceAdded += HandlePieceAdded;
            _galleryPicturesController.Changed += HandlePicturesStateChanged;
            _galleryLevelResults.Changed += HandleGalleryChanged;

        }


        /// <summary>
        /// Example floor: progress 100, two of its tasks finished, one free room with 4 pieces and
        /// its picture collected, and level results totalling 180. This scores 100 + 2 + 12 + 10 +
        /// 150 = 274 before the common result is added.
        /// </summary>
        private void UpdateScore()
        {
            // A set keeps each per-task lookup cheap inside the floor loop.
            var objectivesHashSet = new HashSet<string>(_objectivesManager.GetFinishedObjectives());

            var score = 0;
            for (int i = 0; i < _galleryConfig.FloorsCount; i++)
            {
                var totalProgress = _floorsProgress.GetProgress(i);

                // Only full completion scores; partial progress adds nothing.
                if (totalProgress >= 100)
                {
                    score += 100;
                }

                foreach (var id in _galleryObjectivesConfig.GetTasksIdsForFloor(i))
                {
                    if (objectivesHashSet.Contains(id))
                    {
                        score += 1;
                    }
                }

                for (int j = 0; j < _galleryPicturesController.GetRoomsCount(i); j++)
                {
                    // A free room scores 3 per collected piece plus 10 for a collected picture.
                    // Any other room scores only 25 for a collected picture, and its pieces earn
                    // nothing.
                    if (_galleryPicturesController.CanBeObtainedForFree(i,j))
                    {
                        score += 3*_galleryPicturesController.GetCollectedPiecesCount(i, j);
                        score += _galleryPicturesController.IsPictureCollected(i, j) ? 10 : 0;
                    }
                    else
                    {
                        score += _galleryPicturesController.IsPictureCollected(i, j) ? 25 : 0;
                    }
                }

                // Level results count for at most 150 per floor.
                score += Mathf.Min(150, _galleryLevelResults.GetTotalResult(i));
            }

            // The common result is added once, outside the floor loop, with no cap.
            score += _galleryLevelResults.GetCommonResult();

            // Setting Score also adds the change to any open counters in the base class.
            Score = score;
        }

        private void HandlePieceAdded(object sender, EventArgsGeneric<int, CollectedGalleryPicturePiece> e)
        {
            UpdateScore();
        }

        private void HandleGalleryChanged(object sender, EventArgs e)
        {
            UpdateScore();
        }

        private void HandleFloorProgressChanged(object sender, EventArgsGeneric<int, int> e)
        {
            UpdateScore();
        }

        private void HandlePicturesStateChanged(object sender, EventArgs e)
        {
            UpdateScore();
        }

        public override void Dispose()
        {
            _galleryPicturesController.Changed -= HandlePicturesStateChanged;
            _galleryPicturesController.PieceAdded -= HandlePieceAdded;
            _floorsProgress.FloorProgressChanged -= HandleFloorProgressChanged;
            _galleryLevelResults.Changed -= HandleGalleryChanged;
        }
    }

}
