/*
 * Runs the modal open-chest window. Show hides the collected pieces in their rooms, orders them so
 * that rooms with the fewest pieces come first, and starts the chest animation with each piece's
 * sprite and outlined material. When the window reports that the animation ended, a sequence of
 * commands hides the fade. Then, for each piece, it changes to the piece's room, flies the piece
 * there, shows it in the room and hides its copy in the window. Finally it closes the window and
 * unsubscribes. The piece order built in Show is the index that links each window piece to its
 * commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common.Gallery;
using Assets.scripts.Common.Gallery.Configs;
using Assets.scripts.Common.Gallery.Visual;
using Assets.scripts.Common.Gallery.Visual.Commands;
using Assets.scripts.Common.Gallery.Visual.Scroll;
using Common;
using Match3;
using UnityEngine;

namespace Match3Museum
{
    public class OpenChestWindowController : Window
    {
        private IOpenChestWindow _chestWindow;
        private readonly IGalleryLocationController _galleryLocationController;
        private readonly IPoolManager _poolManager;
        private readonly INotificationsManager<M3GameNotifications> _notificationsManager;
        private readonly IPlayerGalleryPicturesController _picturesController;
        private readonly IGalleryFloorHolder _floorHolder;
        private readonly IPicturePieceHelper _picturePieceHelper;

        /// <summary>
        /// Pieces from the args, reordered in Show; list position i is the window's piece index
        /// used by the move and hide commands.
        /// </summary>
        private List<CollectedGalleryPicturePiece> _pieces = new List<CollectedGalleryPicturePiece>();

        public OpenChestWindowController(LogicAtomWindow windowType, IPicturePieceHelper picturePieceHelper, IGalleryLocationController galleryLocationController,
            IPoolManager poolManager, INotificationsManager<M3GameNotifications> notificationsManager, IPlayerGalleryPicturesController picturesController, 
            IGalleryFloorHolder floorHolder)
        {
            _picturePieceHelper = picturePieceHelper;
            _galleryLocationController = galleryLocationController;
            _poolManager = poolManager;
            _notificationsManager = notificationsManager;
            _picturesController = picturesController;
            _floorHolder = floorHolder;
        }

        public override bool IsModal
        {
            get { return true; }
        }

        public override LogicAtomWindow TypeWindow
        {
            get { return LogicAtomWindow.OPEN_CHEST_WINDOW; }
        }

        public override bool EscapeClick()
        {
            // Returns false for escape; the only close path shown here is OnClose, at the end of
            // the piece sequence.
            return false;
        }

        public override void Show(UIBinder<EventSources> binder, LocalizationSystem.ILocalizationManager localizationManager,
            Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, localizationManager, args);

            _chestWindow = CreateView<OpenChestWindow>(binder, "OpenChestWindow", GUILayer.Popups, 0, true, true, false);
            _chestWindow.EndAnimation += HandleEndAnimation;
            _chestWindow.PuzzleCreated += HandlePuzzleCreated;
            var chestType = (GalleryM3ChestTypes)args[TypeOfParam.ChestType];
            _pieces = (List<CollectedGalleryPicturePiece>)args[TypeOfParam.CollectedGalleryPicturePieces];

            // Counts the pieces per room in this batch; e.g. pieces in rooms 2, 2 and 5 give {2:
            // 2, 5: 1}.
            var collectedPieces = new Dictionary<int, int>();
            foreach (var piece in _pieces)
            {
                if (collectedPieces.ContainsKey(piece.Room))
                {
                    collectedPieces[piece.Room]++;
                }
                else
                {
                    collectedPieces[piece.Room] = 1;
                }
            }
            // The sort key is the batch count plus the count the pictures controller reports for
            // that room on the current floor, in ascending order. E.g. room 2 with 2 new and 3
            // reported gives 5, and room 5 with 1 new and 0 reported gives 1, so the room 5 piece
            // comes first. OrderBy is stable, so ties keep the order of the args.
            _pieces = _pieces.OrderBy(p => collectedPieces[p.Room] + _picturesController.GetCollectedPiecesCount(_floorHolder.CurrentFloor, p.Room)).ToList();
            var sprites = new List<Sprite>();
            var materals = new List<Material>();
            foreach (var pieceData in _pieces)
            {
                var item = _galleryLocationController.GetViewModels()[pieceData.Room];
                // Each piece stays hidden in its room until the sequence reaches that piece's show
                // step.
                item.HidePiece(pieceData.PieceNumber);
                var material = _picturePieceHelper.GetMaterial(pieceData.Room, pieceData.PieceNumber);
                material.SetColor("_OutlineColor", item.Picture.OutlineColor);
                // Sprites and materials are added in the order of _pieces, so a list index matches
                // the piece index used by the later commands.
                sprites.Add(item.Picture.Sprite);
                materals.Add(material);
            }

            _notificationsManager.RaiseEvent(M3GameNotifications.gallery_chest_open);
            _chestWindow.StartAnimation(chestType, sprites, materals);
        }

        private void HandlePuzzleCreated(object sender, EventArgs e)
        {
        }

        private void HandleEndAnimation(object sender, EventArgs e)
        {
            var sequence = new ProcessingSequenceCommands();

            Action commandHideFadeWindow = () =>
            {
                _chestWindow.AnimationHideFadeWindow();
            };
            sequence.AddCommand(_poolManager.Create<OneActionCommand>(commandHideFadeWindow));

            for (var i = 0; i < _pieces.Count; i++)
            {
                // Copying into a local gives each lambda below its own piece, while i is passed by
                // value when the commands are created.
                var piece = _pieces[i];
                sequence.AddCommand(_poolManager.Create<ChangeRoomCommand>(piece.Room));
                // i ties this command to the window piece built from _pieces[i] in Show.
                sequence.AddCommand(_poolManager.Create<PicturePieceMoveCommand>(_chestWindow, _galleryLocationController, i, piece.Room, piece.PieceNumber));

                Action commandShowPiece = () =>
                {
                    var item = _galleryLocationController.GetViewModels()[piece.Room];
                    item.ShowPiece(piece.PieceNumber);
                    _notificationsManager.RaiseEvent(M3GameNotifications.gallery_chest_puzzle);
                };
                sequence.AddCommand(_poolManager.Create<OneActionCommand>(commandShowPiece));
                sequence.AddCommand(_poolManager.Create<PicturePieceHideCommand>(_chestWindow, i));
            }

            Action commandEndSequence = () =>
            {
                OnClose(0);
            };
            sequence.AddCommand(_poolManager.Create<OneActionCommand>(commandEndSequence));

            sequence.StartExecute();
        }

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
        }

        /// <summary>
        /// Detaches both window handlers, then closes with an undefined result.
        /// </summary>
        private void OnClose(int id)
        {
            _chestWindow.EndAnimation -= HandleEndAnimation;
            _chestWindow.PuzzleCreated -= HandlePuzzleCreated;
            Close(LogicAtomWindowResult.Undefined);
        }
    }
}
