/*
 * Holds one progress tracker per gallery floor, created for indices 0 to FloorsCount - 1. Each
 * tracker's ProgressChanged is raised again as FloorProgressChanged, which carries the floor index
 * and the new progress. Lookups by floor search the trackers by their Floor value, and a floor
 * counts as complete at 100 or more. Dispose detaches the handlers from the trackers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common.Gallery.Configs;
using Common;
using Match3Museum;

namespace Assets.scripts.Common.Gallery
{
    public class FloorsProgress: IFloorsProgress, IDisposable
    {
        private readonly IGalleryConfig _galleryConfig;
        private readonly IPlayerGalleryPicturesController _picturesController;
        private readonly IObjectivesManager _objectivesManager;
        private readonly IGalleryObjectivesConfig _objectivesConfig;
        private List<IFloorProgress> _floorProgresses = new List<IFloorProgress>();

        public FloorsProgress(IGalleryConfig galleryConfig, IPlayerGalleryPicturesController picturesController, IObjectivesManager objectivesManager, IGalleryObjectivesConfig objectivesConfig)
        {
            _galleryConfig = galleryConfig;
            _picturesController = picturesController;
            _objectivesManager = objectivesManager;
            _objectivesConfig = objectivesConfig;
            for (int i = 0; i < _galleryConfig.FloorsCount; i++)
            {
                // Trackers are added in floor order, so list position i holds the tracker built
                // for index i; Dispose walks the same range by position.
                _floorProgresses.Add(new FloorProgress(i, _picturesController, _objectivesManager, _objectivesConfig));
                _floorProgresses[i].ProgressChanged += HandleProgressChanged;
            }
        }

        #region Implementation of IFloorsProgress

        public event EventHandler<EventArgsGeneric<int, int>> FloorProgressChanged;

        private void HandleProgressChanged(object sender, EventArgsGeneric<int> e)
        {
            // The sender is cast to IFloorProgress to recover which floor changed, because the
            // event arguments hold only the progress value.
            var floorProgress = (IFloorProgress)sender;
            HandleProgressChangedInner(floorProgress.Floor, e.SomeObject);
        }

        private void HandleProgressChangedInner(int floor, int progress)
        {
            OnFloorProgressChanged(new EventArgsGeneric<int, int>(floor, progress));
        }

        public int GetProgress(int floor)
        {
            // A floor with no matching tracker reports 0 progress instead of throwing, so it never
            // reaches the completion threshold.
            return _floorProgresses.Any(f => f.Floor == floor) ?  _floorProgresses.First(f => f.Floor == floor).Progress : 0;
        }

        public IFloorProgress GetFloorProgress(int floor)
        {
            return _floorProgresses.FirstOrDefault(f => f.Floor == floor);
        }

        public bool AreAllFloorsCompleted()
        {
            // With no trackers at all, All returns true, so an empty gallery counts as fully
            // completed.
            return _floorProgresses.All(f => f.Progress >= 100);
        }

        #endregion

        protected virtual void OnFloorProgressChanged(EventArgsGeneric<int, int> e)
        {
            EventHandler<EventArgsGeneric<int, int>> handler = FloorProgressChanged;
            if (handler != null) handler(this, e);
        }

        public void Dispose()
        {
            for (int i = 0; i < _galleryConfig.FloorsCount; i++)
            {
                _floorProgresses[i].ProgressChanged -= HandleProgressChanged;
            }
        }
    }
}
