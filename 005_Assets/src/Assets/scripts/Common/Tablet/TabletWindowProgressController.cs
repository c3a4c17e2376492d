/*
 * Fills a tablet progress view from player, objective and gallery state. UpdateView pushes
 * everything at once: the view's visible state, story progress for the current chapter, the day
 * and floor numbers, and floor progress. Progress values are sums of level experience, counting
 * only levels whose objective the objectives manager reports as finished. Between calls, only the
 * visible state follows the model live, through its StateChanged subscription, which Dispose
 * removes.
 */
using System;
using System.Linq;
using Assets.scripts.Common.Gallery;
using Common;
using Match3Museum;

namespace Assets.scripts.Common.Tablet
{
    public class TabletWindowProgressController : ITabletWindowProgressController, IDisposable
    {
        private readonly ITabletWindowModel _model;
        private readonly IObjectivesManager _objectivesManager;
        private readonly IObjective _primaryObjective;
        private readonly ITabletWindowProgressView _view;
        private readonly IPlayerProgress _playerProgress;
        private readonly IProgressConfig _progressConfig;
        private readonly IGalleryFloorHolder _galleryFloorHolder;

        public TabletWindowProgressController(ITabletWindowProgressView view
            , IObjective primaryObjective
            , IPlayerProgress playerProgress
            , IProgressConfig progressConfig
            , IGalleryFloorHolder galleryFloorHolder
            , ITabletWindowModel model
            , IObjectivesManager objectivesManager)
        {
            _model = model;
            _objectivesManager = objectivesManager;
            _primaryObjective = primaryObjective;
            _view = view;
            _playerProgress = playerProgress;
            _progressConfig = progressConfig;
            _galleryFloorHolder = galleryFloorHolder;

            // This subscription keeps the view's visible state in step with the model. Dispose
            // must be called to detach it; otherwise the model's event keeps this controller
            // reachable and still calling the view.
            _model.StateChanged += HandleTabletStateChanged;
        }
        
        public void UpdateView()
        {
            UpdateVisibleStates();
            var levelProgressInfo = _progressConfig.GetLevelProgressInfo(_primaryObjective.ObjectiveType);
            // With no progress info for the primary objective, story progress is shown as 0 of 1,
            // and floor progress further down is shown as full.
            if (levelProgressInfo == null)
            {
                _view.SetStoryProgress(0, 1);
                _view.SetDayNumber(_playerProgress.Chapter + 1);
            }
            else
            {
                var levels = _progressConfig.GetLevelsInfoByChapter(StoryChainType.Main, _playerProgress.Chapter);
                // Three levels worth 10, 20 and 30 experience, with the first two finished, give
                // story progress of 30 of 60.
                var completedLevels = levels.Where(l => _objectivesManager.IsObjectiveFinished(l.ObjectiveType));
                var currentProgress = completedLevels.Sum(completed => completed.Experience);
                var allProgress = levels.Sum(l => l.Experience);
                _view.SetStoryProgress(currentProgress, allProgress);

                _view.SetDayNumber(_playerProgress.Chapter + 1);
            }

            // Floors are zero-based in the holder, so floor 0 is shown as 1, with 2 as the next
            // floor.
            _view.SetFloorNumber(_galleryFloorHolder.CurrentFloor + 1);
            _view.SetNextFloorNumber(_galleryFloorHolder.CurrentFloor + 2);
            if (levelProgressInfo == null)
                _view.SetFloorProgress(1);
            else
            {
                // Floor progress uses chapter 0 of the chain named by the primary objective's
                // progress info, not the player's current chapter.
                var nodes = _progressConfig.GetLevelsInfoByChapter(levelProgressInfo.ChainType, 0);
                var completedNodes = nodes.Where(t => _objectivesManager.IsObjectiveFinished(t.ObjectiveType));
                var currentProgress = completedNodes.Sum(completed => completed.Experience);
                var allProgress = nodes.Sum(l => l.Experience);

                // The float cast keeps the ratio fractional; integer division would turn 30 of 60
                // into 0 instead of 0.5.
                _view.SetFloorProgress((float) currentProgress / allProgress);
            }
        }

        public void Dispose()
        {
            _model.StateChanged -= HandleTabletStateChanged;
        }

        private void UpdateVisibleStates()
        {
            _view.SetVisibleState(_model.CurrentState);
        }

        private void HandleTabletStateChanged(object sender, EventArgsGeneric<States.Narrative.NarrativeStateTypes> e)
        {
            UpdateVisibleStates();
        }
    }
}
