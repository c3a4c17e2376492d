/*
 * Holds the display state of one gallery room, identified by a floor and room number: which named
 * interactives are enabled and which picture pieces are shown. Each is kept in a dictionary that
 * the constructor seeds from the interactives and picture controllers. The class then follows both
 * controllers' change events, copies in only the changes for its own floor or room, and raises its
 * own per-item events. It also raises PictureDone once every piece slot is shown and the
 * controller reports the picture collected. ShowPiece and HidePiece let callers drive piece
 * visibility directly, StartRoomChanges and FinishRoomChanges track named sources of ongoing
 * changes, and Dispose drops the controller subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common.Gallery.Configs;
using Assets.scripts.Common.Gallery.Flow;
using Assets.scripts.Common.Gallery.Visual.Picture;
using Match3Museum;
using Common;
using Assets.scripts.Common.UnlockableContent;

namespace Assets.scripts.Common.Gallery.Visual.Scroll
{
    public class RoomViewModel : IRoomViewModel
    {
        /// <summary>
        /// A list rather than a set, so a source added twice stays active until it has been
        /// finished twice.
        /// </summary>
        private readonly List<string> _activeChangesSources = new List<string>();

        private readonly IGalleryInteractivesController _galleryInteractivesController;
        private readonly ISoftItemsManager _softItemsManager;
        private readonly IPlayerGalleryPicturesController _playerGalleryPicturesController;
        private readonly ICarouselConfig _carouselConfig;
        private readonly IUIManager _uiManager;
        private readonly IGalleryPictureModel _galleryPictureModel;
        private readonly int _floorNumber;
        private readonly int _roomNumber;

        public RoomViewModel(IGalleryInteractivesController galleryInteractivesController,
            IPlayerGalleryPicturesController playerGalleryPicturesController,
            List<FloorImprovementData> interactives, 
            int floorNumber, int roomNumber, 
            GalleryPictureInfo picture,
            ISoftItemsManager softItemsManager, 
            ICarouselConfig carouselConfig, 
            IUIManager uiManager, 
            IGalleryPictureModel galleryPictureModel)
        {
            _floorNumber = floorNumber;
            _roomNumber = roomNumber;
            _galleryInteractivesController = galleryInteractivesController;
            _playerGalleryPicturesController = playerGalleryPicturesController;
            Picture = picture;
            _softItemsManager = softItemsManager;
            _carouselConfig = carouselConfig;
            _uiManager = uiManager;
            _galleryPictureModel = galleryPictureModel;

            InteractivesStatus = new Dictionary<string, bool>();

            // Dictionary.Add throws if two interactives share a name, so names in the list must be
            // unique.
            foreach (var interactive in interactives)
            {
                var isEnabled =
                    _galleryInteractivesController.IsEnabled(_floorNumber, interactive.Name);

                InteractivesStatus.Add(interactive.Name, isEnabled);
            }

            _galleryInteractivesController.InteractiveStatusChanged += HandleInteractiveChanged;

            PicturePiecesStatus = new Dictionary<int, bool>();

            // add all slots
            for (var i = 0; i < picture.Columns * picture.Rows; i++)
            {
                PicturePiecesStatus.Add(i, false);
            }

            var collectedPieces = _playerGalleryPicturesController.GetCollectedPieces(_floorNumber, _roomNumber);

            foreach (var piece in collectedPieces)
            {
                // If a piece number lies outside the slot range, the indexer adds a new key
                // instead of throwing, and that key then counts in the all-shown check.
                PicturePiecesStatus[piece.PieceNumber] = true;
            }

            _playerGalleryPicturesController.Changed += HandlePicturePieceChanged;
        }

        public event EventHandler<EventArgsGeneric<string, bool>> InteractiveChanged;

        public event EventHandler<EventArgsGeneric<int, bool>> PicturePieceChanged;

        public event EventHandler PictureDone;

        public event EventHandler RoomChangesStarted;
        public event EventHandler RoomChangesFinished;

        public bool ActiveChangesInProgress { get; private set; }

        public GalleryPictureInfo Picture { get; private set; }
        public Dictionary<string, bool> InteractivesStatus { get; private set; }
        public Dictionary<int, bool> PicturePiecesStatus { get; private set; }

        public bool IsPictureCollected
        {
            get { return _playerGalleryPicturesController.IsPictureCollected(_floorNumber, _roomNumber); }
        }

        public void BuyPicure()
        {
            // Purchase is only allowed for the room whose number matches the model's current
            // picture; any other room returns without buying or opening a window.
            if (_galleryPictureModel.CurrentPictureNumber != _roomNumber)
            {
                return;
            }

            if (_softItemsManager.CanBuyItem(SoftItemSku.GalleryPicture, Picture.Price))
            {
                var meta = new SoftItemMetadata("buy_picture", "gallery", UnlockableContentTypes.Gallery.ToString());
                // The label uses one-based numbers, so floor 0, room 2 becomes picture_1_3.
                var userData = new SoftItemUserData(1, "picture_" + (_floorNumber + 1) + "_" + (_roomNumber + 1), Picture.Price, false, "event_purchase");
                _softItemsManager.BuySoftItem(SoftItemSku.GalleryPicture, meta, userData, true);
            }
            else
            {
                // When the price cannot be paid, the window mapped to the price's currency is
                // opened; Undefined means no window is configured, and nothing happens.
                var windowToOpenForBuyPicture = _carouselConfig.GetWindowByCurrency(Picture.Price.CurrencyType);
                if (windowToOpenForBuyPicture != LogicAtomWindow.Undefined)
                    _uiManager.CreateWindow(windowToOpenForBuyPicture, UIManager.EmptyArgs, 0, false);
            }
        }

        /// <summary>
        /// Object1 is the floor, Object2 the interactive name and Object3 its enabled flag; events
        /// for other floors are ignored.
        /// </summary>
        private void HandleInteractiveChanged(object sender, EventArgsGeneric<int, string, bool> e)
        {
            if (e.Object1 != _floorNumber)
            {
                return;
            }

            // The event is raised only for a new name or a changed value, so repeated
            // notifications with the same state stay silent; unknown names are added.
            if (!InteractivesStatus.ContainsKey(e.Object2) || InteractivesStatus[e.Object2] != e.Object3)
            {
                InteractivesStatus[e.Object2] = e.Object3;
                OnInteractiveChanged(new EventArgsGeneric<string, bool>(e.Object2, e.Object3));
            }
        }

        protected virtual void OnInteractiveChanged(EventArgsGeneric<string, bool> e)
        {
            var handler = InteractiveChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void HandlePicturePieceChanged(object sender, EventArgs e)
        {
            // The controller's Changed event carries no detail, so the full collected list is read
            // again and compared with the local slots.
            var collectedPieces = _playerGalleryPicturesController.GetCollectedPieces(_floorNumber, _roomNumber);

            foreach (var piece in collectedPieces)
            {
                // Any collected piece that is currently hidden, including one hidden through
                // HidePiece, is shown again here on every Changed event.
                if (!PicturePiecesStatus.ContainsKey(piece.PieceNumber) || !PicturePiecesStatus[piece.PieceNumber])
                {
                    PicturePiecesStatus[piece.PieceNumber] = true;
                    OnPicturePieceChanged(new EventArgsGeneric<int, bool>(piece.PieceNumber, true));

                    // PictureDone needs both the controller's collected flag and every local slot
                    // shown, so a piece hidden with HidePiece blocks it until it is shown again.
                    if (IsPictureCollected)
                    {
                        if (PicturePiecesStatus.All(x => x.Value))
                        {
                            OnPictureDone();
                        }
                    }
                }
            }
        }

        protected virtual void OnPicturePieceChanged(EventArgsGeneric<int, bool> e)
        {
            var handler = PicturePieceChanged;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Picture is disposed and set to null, so members that read Picture should not be used
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            _galleryInteractivesController.InteractiveStatusChanged -= HandleInteractiveChanged;
            _playerGalleryPicturesController.Changed -= HandlePicturePieceChanged;
            Picture.Dispose();
            Picture = null;
        }

        public void StartRoomChanges(string source)
        {
            _activeChangesSources.Add(source);

            // Only the first active source raises RoomChangesStarted; later sources just join the
            // list.
            if (!ActiveChangesInProgress)
            {
                ActiveChangesInProgress = true;
                OnRoomChangesStarted();
            }
        }

        public void FinishRoomChanges(string source)
        {
            // List.Remove drops one occurrence and ignores unknown sources. For example, Start a,
            // Start b, Finish a raises nothing, and Finish b then raises RoomChangesFinished.
            _activeChangesSources.Remove(source);

            if (_activeChangesSources.Count == 0 && ActiveChangesInProgress)
            {
                ActiveChangesInProgress = false;
                OnRoomChangesFinished();
            }
        }

        public void ShowPiece(int pieceNumber)
        {
            var collectedPieces = _playerGalleryPicturesController.GetCollectedPieces(_floorNumber, _roomNumber);

            // Only pieces the controller already lists as collected can be shown; other numbers
            // are ignored.
            if (collectedPieces.All(x => x.PieceNumber != pieceNumber))
            {
                return;
            }

            if (!PicturePiecesStatus.ContainsKey(pieceNumber) || !PicturePiecesStatus[pieceNumber])
            {
                PicturePiecesStatus[pieceNumber] = true;
                OnPicturePieceChanged(new EventArgsGeneric<int, bool>(pieceNumber, true));

                if (IsPictureCollected)
                {
                    if (PicturePiecesStatus.All(x => x.Value))
                    {
                        OnPictureDone();
                    }
                }
            }
        }

        public void HidePiece(int pieceNumber)
        {
            // Unlike ShowPiece, this makes no collected check, and a missing key is added as
            // hidden and raises an event.
            if (!PicturePiecesStatus.ContainsKey(pieceNumber) || PicturePiecesStatus[pieceNumber])
            {
                PicturePiecesStatus[pieceNumber] = false;
                OnPicturePieceChanged(new EventArgsGeneric<int, bool>(pieceNumber, false));
            }
        }

        protected virtual void OnRoomChangesStarted()
        {
            var handler = RoomChangesStarted;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        protected virtual void OnRoomChangesFinished()
        {
            var handler = RoomChangesFinished;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        protected virtual void OnPictureDone()
        {
            var handler = PictureDone;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
