/*
 * Tracks two picture indices on the current floor, a current one and a target one, each clamped to
 * that floor's room count. Setting the current picture also snaps the target to it without raising
 * TargetPictureChanged. Setting only the target raises TargetPictureChanged when the value
 * differs, so a listener can move from current toward target. The remaining public methods only
 * raise parameterless events (target change ended, pictures start or stop changing) and change no
 * state.
 */
using System;
using Assets.scripts.Common;
using Common;
using Match3Museum;
using UnityEngine;

namespace Assets.scripts.Common.Gallery
{
    public class GalleryPictureModel : IGalleryPictureModel
    {
        public event EventHandler<EventArgsGeneric<int>> CurrentPictureChanged;
        public event EventHandler<EventArgsGeneric<int>> TargetPictureChanged;
        public event EventHandler TargetPictureEndChanged;
        public event EventHandler PicturesStartChanging;
        public event EventHandler PicturesStopChanging;
        
        private readonly IGalleryFloorHolder _galleryFloorHolder;
        private readonly IGalleryConfig _galleryConfig;
        
        private int _currentPictureNumber;
        private int _targetPictureNumber;
        
        public GalleryPictureModel(IGalleryFloorHolder galleryFloorHolder, IGalleryConfig galleryConfig)
        {
            _galleryFloorHolder = galleryFloorHolder;
            _galleryConfig = galleryConfig;
        }
        
        public int CurrentPictureNumber {
            get => _currentPictureNumber;
            set
            {
                int val = value; 
                // Room bounds come from whichever floor the floor holder reports at the moment of
                // the set, so the limit follows floor changes.
                FloorData floorData = _galleryConfig.GetFloorData(_galleryFloorHolder.CurrentFloor);
                
                // Clamps into 0..Rooms.Count-1: with 4 rooms, 7 becomes 3 and -2 becomes 0; with
                // no rooms, Min gives -1 and Max lifts it back to 0.
                val = Math.Min(floorData.Rooms.Count - 1, val);
                val = Math.Max(0, val);

                // The target is synced even when the current index does not change, and
                // TargetPictureChanged is not raised for this sync.
                _targetPictureNumber = val;
                
                // CurrentPictureChanged fires only on a real change of the current index.
                if (_currentPictureNumber != val)
                {
                    _currentPictureNumber = val;
                    OnCurrentPictureChanged(new EventArgsGeneric<int>(_currentPictureNumber));
                }
            }
        }

        public int TargetPictureNumber {
            get => _targetPictureNumber;
            set
            {
                int val = value; 
                FloorData floorData = _galleryConfig.GetFloorData(_galleryFloorHolder.CurrentFloor);
                
                // Same clamp as CurrentPictureNumber, against the same floor's room count.
                val = Math.Min(floorData.Rooms.Count - 1, val);
                val = Math.Max(0, val);
                
                // Leaves the current index untouched; only the target and its event change.
                if (_targetPictureNumber != val)
                {
                    _targetPictureNumber = val;
                    OnTargetPictureChanged(new EventArgsGeneric<int>(_targetPictureNumber));
                }
            }
        }

        /// <summary>
        /// Changes no index; only tells listeners that a move toward the target has finished.
        /// </summary>
        public void EndTargetPictureChanged()
        {
            OnEndTargetPictureChanged();
        }

        public void StartPicturesChanging()
        {
            OnPicturesStartChanged();
        }

        public void StopPicturesChanging()
        {
            OnPicturesStopChanged();
        }

        protected virtual void OnCurrentPictureChanged(EventArgsGeneric<int> e)
        {
            EventHandler<EventArgsGeneric<int>> handler = CurrentPictureChanged;
            handler?.Invoke(this, e);
        }

        protected virtual void OnTargetPictureChanged(EventArgsGeneric<int> e)
        {
            EventHandler<EventArgsGeneric<int>> handler = TargetPictureChanged;
            handler?.Invoke(this, e);
        }

        protected virtual void OnEndTargetPictureChanged()
        {
            EventHandler handler = TargetPictureEndChanged;
            handler?.Invoke(this, EventArgs.Empty);
        }
        
        protected virtual void OnPicturesStartChanged()
        {
            EventHandler handler = PicturesStartChanging;
            handler?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnPicturesStopChanged()
        {
            EventHandler handler = PicturesStopChanging;
            handler?.Invoke(this, EventArgs.Empty);
        }
    }
}
