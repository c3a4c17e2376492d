/*
 * Start-button logic for gallery match-3 levels that also moves between gallery floors. A floor
 * counts as finished at progress 100 or more. Then the label offers the next floor, and a click
 * either advances CurrentFloor or, on the last floor, opens the first available gallery popup or
 * starts match-3. Otherwise a click starts match-3. Floor progress changes are routed to the base
 * OnLevelChanged.
 */
using Assets.scripts.Common.Gallery;
using Common;
using LocalizationSystem;
using UnityEngine;

namespace Match3Museum
{
    public class GalleryM3StartButtonController : BaseM3StartButtonController
    {
        private readonly IFloorsProgress _floorsProgress;
        private readonly IGalleryFloorHolder _floorHolder;
        private readonly ILocalizationManager _localizationManager;
        private readonly IMetaGameStartController _startMatch3;
        private readonly IUIManager _uiManager;
        private readonly IGalleryPopupsController _popupsController;

        public GalleryM3StartButtonController(IPlayerProgress playerData,
                                              ILevelInfoHolder levelInfoHolder,
                                              ILocalizationManager localizationManager,
                                              IMetaGameStartController startMatch3,
                                              IGalleryFloorHolder floorHolder,
                                              IFloorsProgress floorsProgress,
                                              IUIManager uiManager,
                                              IGalleryPopupsController popupsController) : base(playerData,
                                                                                                 levelInfoHolder,
                                                                                                 localizationManager,
                                                                                                 startMatch3)
        {
            _floorHolder = floorHolder;
            _floorsProgress = floorsProgress;
            _uiManager = uiManager; 
            _popupsController = popupsController;
            _localizationManager = localizationManager;
            _startMatch3 = startMatch3;
            _floorsProgress.FloorProgressChanged += OnLevelChanged;
        }

        private bool IsFloorFinished()
        {
            // Progress is compared against 100; for example, 100 or 120 counts as finished and 99
            // does not.
            return _floorsProgress.GetProgress(_floorHolder.CurrentFloor) >= 100;
        }

        protected override void UpdateView()
        {
            base.UpdateView();

            // The last floor is index FloorsCount - 1; with 4 floors, a finished floor 3 keeps the
            // base label, since there is no next floor.
            if (IsFloorFinished() && _floorHolder.CurrentFloor != _floorHolder.FloorsCount - 1)
            {
                View.SetLevel(_localizationManager.GetValue("next_floor"));
            }
        }

        public override void HandleClick()
        {
            if (IsFloorFinished())
            {
                // Same last-floor test as UpdateView but with >=, so an index past the end is also
                // treated as the last floor.
                if (_floorHolder.CurrentFloor >= _floorHolder.FloorsCount - 1)
                {
                    var availablePopup = _popupsController.GetFirstAvailablePopup();
                    // A popup whose Atom is None has no window to open and falls through to
                    // starting match-3; an opened popup is consumed right after its window is
                    // created.
                    if (availablePopup != null && availablePopup.Atom != LogicAtomWindow.None)
                    {
                        _uiManager.CreateWindow(availablePopup.Atom, new System.Collections.Generic.Dictionary<TypeOfParam, object> { { TypeOfParam.Object, availablePopup } }, 0, false);
                        _popupsController.ConsumePopup(availablePopup);
                    }
                    else
                    {
                        _startMatch3.StartMatch3();
                    }
                }
                else
                {
                    // With 4 floors and a finished CurrentFloor 2, a click sets it to 3, and no
                    // match-3 starts on this click.
                    _floorHolder.CurrentFloor++;
                }
            }
            else
            {
                _startMatch3.StartMatch3();
            }
        }
    }
}
