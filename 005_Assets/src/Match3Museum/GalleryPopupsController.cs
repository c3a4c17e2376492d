/*
 * Picks the next gallery completion popup to show and remembers which ones the player has already
 * seen. Candidates are produced lazily: one for each room whose picture is not yet collected but
 * can be obtained for free, across all configured floors, then one more when all floors are
 * completed. GetFirstAvailablePopup returns the first candidate not found in the consumed list.
 * ConsumePopup records a popup and saves. The consumed list is written and read through the save
 * and load events.
 */
using System.Collections.Generic;
using Assets.scripts.Common.Gallery;
using Assets.scripts.Common.Gallery.Configs;
using Common;
using JetBrains.Annotations;

namespace Match3Museum
{
    public class GalleryPopupsController : IGalleryPopupsController
    {
        private readonly ISaveManager _saveManager;
        private readonly IGameInitializator _gameInitializator;
        private readonly IGalleryObjectivesConfig _galleryObjectivesConfig;
        private readonly IGalleryConfig _galleryConfig;
        private readonly IPlayerGalleryPicturesController _playerGalleryPicturesController;
        private readonly IGalleryFloorHolder _floorHolder;
        private readonly IFloorsProgress _floorsProgress;


        /// <summary>
        /// Candidates are new instances on every check, so matching them against this list depends
        /// on how GalleryFinishedPopupData defines equality.
        /// </summary>
        private List<GalleryFinishedPopupData> _consumedPopups = new List<GalleryFinishedPopupData>();

        public GalleryPopupsController([NotNull] ISaveManager saveManager, [NotNull] IGameInitializator gameInitializator, 
            [NotNull] IGalleryObjectivesConfig galleryObjectivesConfig, [NotNull] IGalleryConfig galleryConfig, 
            [NotNull] IPlayerGalleryPicturesController playerGalleryPicturesController, 
            [NotNull] IGalleryFloorHolder floorHolder, [NotNull] IFloorsProgress floorsProgress)
        {
            _saveManager = saveManager;
            _gameInitializator = gameInitializator;
            _galleryObjectivesConfig = galleryObjectivesConfig;
            _galleryConfig = galleryConfig;
            _playerGalleryPicturesController = playerGalleryPicturesController;
            _floorHolder = floorHolder;
            _floorsProgress = floorsProgress;

            _saveManager.BeforeSavingToRepository += HandleBeforeSaving;
            _gameInitializator.UpdateGameStateFromRepository += HandleUpdateGameState;
        }

        private void HandleUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // Replaces the list with the loaded one, so popups consumed before the load are
            // forgotten.
            _consumedPopups = e.SomeObject.GetArray<GalleryFinishedPopupData>("gallery_consumed_popups");
        }

        private void HandleBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            e.SomeObject.Put("gallery_consumed_popups", _consumedPopups);
        }

        private IEnumerable<GalleryFinishedPopupData> CheckCurrentProgressStateInner()
        {
            //Проверить все комнаты всех этажей на несобранные картины, которые можно получить бесплатно
            foreach (int floor in _galleryConfig.GetFloors())
            {
                FloorData floorData = _galleryConfig.GetFloorData(floor);
                // The room index doubles as the picture index passed to the pictures controller.
                for (int i = 0; i < floorData.Rooms.Count; i++)
                {
                    if (!_playerGalleryPicturesController.IsPictureCollected(floor, i)
                        && _playerGalleryPicturesController.CanBeObtainedForFree(floor, i))
                    {
                        // The true flag and the real floor and room mark a per-picture popup. The
                        // floor shown at the time of the check is also captured in each candidate.
                        yield return new GalleryFinishedPopupData(true, LogicAtomWindow.GALLERY_COMING_SOON_WINDOW,
                            _floorHolder.CurrentFloor, floor, i);
                    }
                }
            }

            //Проверить, пройдены ли все этажи.
            if (_floorsProgress.AreAllFloorsCompleted())
            {
                // This candidate uses false with floor 0 and room 0. Example: if every picture is
                // collected and every floor is completed, it is the only candidate.
                yield return new GalleryFinishedPopupData(false, LogicAtomWindow.GALLERY_COMING_SOON_WINDOW,
                        _floorHolder.CurrentFloor, 0, 0);
            }
        }

        public GalleryFinishedPopupData GetFirstAvailablePopup()
        {
            // Enumeration stops at the first unconsumed candidate, so later rooms and the
            // all-floors check are not evaluated.
            foreach (GalleryFinishedPopupData data in CheckCurrentProgressStateInner())
            {
                if (data!=null && !_consumedPopups.Contains(data))
                {
                    return data;
                }
            }
            // Null means there is no popup to show.
            return null;
        }

        public void ConsumePopup(GalleryFinishedPopupData popup)
        {
            // A popup that is already recorded is ignored, and a save is requested only when a new
            // one is added.
            if (!_consumedPopups.Contains(popup))
            {
                _consumedPopups.Add(popup);
                _saveManager.Save();
            }
        }
    }
}
