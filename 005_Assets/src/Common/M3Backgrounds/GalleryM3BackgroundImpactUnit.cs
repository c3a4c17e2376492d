/*
 * Keeps at most one match-3 background announced while the narrative state is Gallery, and picks
 * it from the data of the current gallery floor. Init subscribes to narrative state changes and to
 * floor changes, and both lead into CheckBackground. CheckBackground removes the stale background
 * and adds the new one through the base class's added and removed events. Init does not call
 * CheckBackground itself, so nothing is announced until the first change event arrives. Dispose
 * unsubscribes both handlers.
 */
using System;
using Assets.scripts.Common.Gallery;
using Assets.scripts.Common.States.Narrative;
using Common.M3Backgrounds;

namespace Common.M3Backgrounds
{
    public class GalleryM3BackgroundImpactUnit : BaseM3BackgroundImpactUnit
    {
        private readonly INarrativeStatesModel _stateModel;
        private readonly IGalleryConfig _galleryConfig;
        private readonly IGalleryFloorHolder _galleryFloorHolder;

        /// <summary>
        /// Holds the background last announced as added, or null if none is announced, so that each
        /// removal pairs with an earlier addition.
        /// </summary>
        private M3Background? _currentBackground;

        public GalleryM3BackgroundImpactUnit(INarrativeStatesModel stateModel, IGalleryConfig galleryConfig,
            IGalleryFloorHolder galleryFloorHolder)
        {
            _stateModel = stateModel;
            _galleryConfig = galleryConfig;
            _galleryFloorHolder = galleryFloorHolder;
        }

        public override void Init()
        {
            base.Init();

            _stateModel.Changed += HandleStateModelChanged;
            _galleryFloorHolder.AfterCurrentFloorChanged += HandleCurrentFloorChanged;
        }

        private void HandleCurrentFloorChanged(object sender, EventArgsGeneric<int> e)
        {
            CheckBackground();
        }

        private void HandleStateModelChanged(object sender, EventArgsGeneric<NarrativeStateTypes> e)
        {
            CheckBackground();
        }

        private void CheckBackground()
        {
            // Leaving the Gallery state retracts the announced background once and clears the
            // field, so repeated events outside Gallery raise nothing.
            if (_stateModel.CurrentType != NarrativeStateTypes.Gallery)
            {
                if (_currentBackground != null)
                {
                    OnBackgroundRemoved(new EventArgsGeneric<M3Background>(_currentBackground.Value));
                    _currentBackground = null;
                }

                return;
            }

            var currentFloorData = _galleryConfig.GetFloorData(_galleryFloorHolder.CurrentFloor);
            if (_currentBackground != null)
            {
                // If the floor names the same prefab that is already shown, nothing is raised,
                // which avoids a remove-and-add pair on every floor or state event.
                if (_currentBackground.Value.Id == currentFloorData.M3BackgroundPrefabName)
                    return;
            }

            if (_currentBackground != null)
            {
                OnBackgroundRemoved(new EventArgsGeneric<M3Background>(_currentBackground.Value));
                _currentBackground = null;
            }

            // A null or empty prefab name means the floor has no background, so after any removal
            // nothing is added.
            if (!String.IsNullOrEmpty(currentFloorData.M3BackgroundPrefabName))
            {
                _currentBackground =
                    new M3Background(currentFloorData.M3BackgroundPrefabName, (int) M3OrderTypes.Gallery);
                OnBackgroundAdded(new EventArgsGeneric<M3Background>(_currentBackground.Value));
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            
            _stateModel.Changed -= HandleStateModelChanged;
            _galleryFloorHolder.AfterCurrentFloorChanged -= HandleCurrentFloorChanged;
        }
    }
}
