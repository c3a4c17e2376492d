/*
 * Marks puzzle pieces as new items and clears the mark when the player is back on the HUD. A piece
 * added raises an added item keyed by the event's int, an underscore and the piece's room.
 * Finished scenarios, top window changes and target picture changes all run CheckNewItems.
 * CheckNewItems removes the item for the current floor and target picture only when the HUD is the
 * top window and no open-chest-window scenario is still queued.
 */
using Assets.scripts.Common.Gallery;
using Assets.scripts.Common.Gallery.Configs;
using Assets.scripts.Common.Scenarios.Global;
using Common;
using Match3Museum;
using System;

namespace Assets.scripts.Common.NewItemsNotifications
{
    public class PuzzleNewItemsModifier : BaseNewItemsModifier
    {
        private readonly IPlayerGalleryPicturesController _picturesController;
        private readonly IGalleryPictureModel _pictureModel;
        private readonly IGalleryFloorHolder _galleryFloorHolder;
        private readonly IUIManager _uiManager;
        private readonly IScenariosQueue _scenariosQueue;
        private readonly ScenarioId _scenarioId;

        public PuzzleNewItemsModifier(IPlayerGalleryPicturesController picturesController, IGalleryPictureModel pictureModel, IGalleryFloorHolder galleryFloorHolder, IUIManager uiManager, IScenariosQueue scenariosQueue)
        {
            _picturesController = picturesController;
            _pictureModel = pictureModel;
            _galleryFloorHolder = galleryFloorHolder;
            _uiManager = uiManager;
            _scenariosQueue = scenariosQueue;

            _scenariosQueue.ScenarioFinished += HandleScenarioFinished;
            _picturesController.PieceAdded += HandlePieceAdded;
            _pictureModel.TargetPictureEndChanged += HandleTargetPictureChanged;
            _uiManager.TopWindowChanged += HandleTopWindowChanged;

            // Computed once here and checked on every CheckNewItems call.
            _scenarioId = Scenarios.Global.Scenarios.ShowWindowScenario.GetScenarioId(LogicAtomWindow.OPEN_CHEST_WINDOW);
        }

        private void HandleScenarioFinished(object sender, EventArgsGeneric<IScenario> e)
        {
            CheckNewItems();
        }

        private void HandleTopWindowChanged(object sender, EventArgsGeneric<IWindow> e)
        {
            CheckNewItems();
        }

        private void CheckNewItems()
        {
            // The short-circuit keeps GetTopWindow from being called before the UI manager is
            // initialized.
            if (!_uiManager.IsInitialized || _uiManager.GetTopWindow().TypeWindow != LogicAtomWindow.HUD)
            {
                return;
            }

            // While the chest window scenario is still queued, the item stays marked new.
            if (_scenariosQueue.HasScenario(_scenarioId))
            {
                return;
            }
            // The key joins floor and picture number with a char, e.g. floor 2 and picture 5 give
            // "2_5".
            OnRemoved(new EventArgsGeneric<NewItemTypes, string>(NewItemTypes.Puzzle, string.Concat(_galleryFloorHolder.CurrentFloor, '_', _pictureModel.TargetPictureNumber)));
        }

        private void HandleTargetPictureChanged(object sender, EventArgs e)
        {
            CheckNewItems();
        }

        private void HandlePieceAdded(object sender, EventArgsGeneric<int, CollectedGalleryPicturePiece> e)
        {
            // E.g. an int of 3 and room 1 give the key "3_1".
            OnAdded(new EventArgsGeneric<NewItemTypes, string>(NewItemTypes.Puzzle, string.Concat(e.SomeFirstObject, '_', e.SomeSecondObject.Room)));
        }
    }
}
