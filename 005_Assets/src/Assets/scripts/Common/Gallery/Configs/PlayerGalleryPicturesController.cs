/*
 * Keeps one floor pictures controller per configured gallery floor and sends each floor-scoped
 * query or change to the controller whose Floor equals the argument. The constructor builds the
 * floor controllers through the pool manager and subscribes to their Changed and PieceAdded
 * events, which this object raises again, adding the floor number to piece events. Saving and
 * loading run through the save manager and game initializator events. Save writes the whole list
 * under one repository key, and Load resets every floor before copying saved state back into the
 * existing controllers. A call that names a floor with no controller returns an empty list, zero
 * or false, or does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Match3Museum;
using UnityEngine;

namespace Assets.scripts.Common.Gallery.Configs
{
    public class PlayerGalleryPicturesController : IPlayerGalleryPicturesController
    {
        private readonly IGalleryConfig _galleryConfig;
        private readonly IPoolManager _poolManager;
        private readonly ISaveManager _saveManager;
        private readonly IGameInitializator _gameInitializator;

        /// <summary>
        /// The list is filled in floor index order, but lookups match on each controller's Floor
        /// property, not on its position in the list.
        /// </summary>
        private readonly List<IPlayerGalleryFloorPicturesController> _playerGalleryPicturesControllers =
            new List<IPlayerGalleryFloorPicturesController>();

        public PlayerGalleryPicturesController(IGalleryConfig galleryConfig, IPoolManager poolManager,
            ISaveManager saveManager, IGameInitializator gameInitializator)
        {
            _poolManager = poolManager;
            _saveManager = saveManager;
            _galleryConfig = galleryConfig;
            _gameInitializator = gameInitializator;

            // Controller i is created from the config's floor data for index i, with i as the
            // extra pool argument. The handlers are attached right after Add, so index i refers to
            // the controller just added.
            for (int i = 0; i < galleryConfig.FloorsCount; i++)
            {
                _playerGalleryPicturesControllers.Add(_poolManager
                    .Create<PlayerGalleryFloorPicturesController>(_galleryConfig.GetFloorData(i), i));
                _playerGalleryPicturesControllers[i].Changed += HandleControllerStateChanged;
                _playerGalleryPicturesControllers[i].PieceAdded += HandlePieceAdded;
            }

            // These handlers let saving and loading happen without explicit calls; nothing in this
            // class removes them.
            _saveManager.BeforeSavingToRepository += Save;
            _gameInitializator.UpdateGameStateFromRepository += Load;
        }

        public event EventHandler Changed;
        public event EventHandler<EventArgsGeneric<int, CollectedGalleryPicturePiece>> PieceAdded;

        /// <summary>
        /// For an unknown floor this returns a new empty list and changes no state.
        /// </summary>
        public List<CollectedGalleryPicturePiece> AddRandomFreePieces(int floor, int piecesCount)
        {
            var playerFloorController =
                _playerGalleryPicturesControllers.FirstOrDefault(c => c.Floor == floor);
            if (playerFloorController != null)
            {
                return playerFloorController.AddRandomFreePieces(piecesCount);
            }

            return new List<CollectedGalleryPicturePiece>();
        }

        /// <summary>
        /// A null floor sums the counts of all floors. Example: with floors 0 and 1,
        /// GetCollectedPiecesCount(null, null) returns the sum of both floors' counts.
        /// </summary>
        public int GetCollectedPiecesCount(int? floor, int? room)
        {
            // With a null floor the predicate matches the first controller, so this lookup only
            // checks whether any floor exists. With no floors the method returns 0 instead of an
            // empty sum.
            var playerFloorController =
                _playerGalleryPicturesControllers.FirstOrDefault(c => !floor.HasValue || c.Floor == floor && floor.HasValue);
            
            if (playerFloorController != null)
            {
                return floor.HasValue ? playerFloorController.GetCollectedPiecesCount(room) : _playerGalleryPicturesControllers.Sum(c => c.GetCollectedPiecesCount(room));
            }

            return 0;
        }

        /// <summary>
        /// Same floor matching as GetCollectedPiecesCount: a null floor sums all floors.
        /// </summary>
        public int GetTotalPiecesCount(int? floor, int? room)
        {
            // The null-floor match works as in GetCollectedPiecesCount: it only checks that the
            // list is not empty before summing every floor.
            var playerFloorController =
                _playerGalleryPicturesControllers.FirstOrDefault(c => !floor.HasValue || c.Floor == floor && floor.HasValue);
            if (playerFloorController != null)
            {
                return floor.HasValue ? playerFloorController.GetTotalPiecesCount(room) : _playerGalleryPicturesControllers.Sum(c => c.GetTotalPiecesCount(room));
            }

            return 0;
        }

        /// <summary>
        /// The room filter is passed unchanged to the floor controller; an unknown floor gives a
        /// new empty list.
        /// </summary>
        public IEnumerable<CollectedGalleryPicturePiece> GetCollectedPieces(int floor, int? room)
        {
            var playerFloorController =
                _playerGalleryPicturesControllers.FirstOrDefault(c => c.Floor == floor);
            if (playerFloorController != null)
            {
                return playerFloorController.GetCollectedPieces(room);
            }

            return new List<CollectedGalleryPicturePiece>();
        }

        public int GetRoomsCount(int floor)
        {
            var playerFloorController =
                _playerGalleryPicturesControllers.FirstOrDefault(c => c.Floor == floor);
            if (playerFloorController != null)
            {
                return playerFloorController.RoomsCount;
            }

            return 0;
        }

        /// <summary>
        /// Returns false when no controller has this floor, without asking any floor controller.
        /// </summary>
        public bool CanBeObtainedForFree(int floor, int room)
        {
            var playerFloorController =
                _playerGalleryPicturesControllers.FirstOrDefault(c => c.Floor == floor);
            return playerFloorController != null && playerFloorController.CanBeObtainedForFree(room);
        }

 

        public void AddPieces(int floor, List<CollectedGalleryPicturePiece> pieces)
        {
            var playerFloorController =
                _playerGalleryPicturesControllers.FirstOrDefault(c => c.Floor == floor);
            if (playerFloorController != null)
            {
                playerFloorController.AddPieces(pieces);
            }
        }

        public void AddPicture(int floor, int room)
        {
            var playerFloorController =
                _playerGalleryPicturesControllers.FirstOrDefault(c => c.Floor == floor);
            if (playerFloorController != null)
            {
                playerFloorController.AddPicture(room);
            }
        }

        /// <summary>
        /// Returns false for an unknown floor, so a missing floor reads as not collected.
        /// </summary>
        public bool IsPictureCollected(int floor, int room)
        {
            var playerFloorController =
                _playerGalleryPicturesControllers.FirstOrDefault(c => c.Floor == floor);
            return playerFloorController != null && playerFloorController.IsPictureCollected(room);
        }
        
        /// <summary>
        /// Writes the call name to Unity's console as an error, then grants the picture exactly as
        /// AddPicture does, so an unknown floor is ignored.
        /// </summary>
        public void BuyPicture(int floor, int room)
        {
            Debug.LogError("BuyPicture");
            AddPicture(floor, room);
        }


        /// <summary>
        /// The sender must implement the floor controller interface, or the cast throws. Its Floor
        /// is paired with the piece so listeners know which floor received it.
        /// </summary>
        private void HandlePieceAdded(object sender, EventArgsGeneric<CollectedGalleryPicturePiece> e)
        {
            IPlayerGalleryFloorPicturesController floorController = (IPlayerGalleryFloorPicturesController) sender;
            OnPieceAdded(new EventArgsGeneric<int, CollectedGalleryPicturePiece>(floorController.Floor, e.SomeObject));
        }

        private void HandleControllerStateChanged(object sender, EventArgs e)
        {
            OnChanged();
        }

        private void Load(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // Reset comes first so that floors missing from the saved array don't keep state from
            // before the load.
            foreach (IPlayerGalleryFloorPicturesController t in _playerGalleryPicturesControllers)  t.Reset();

            // Reads the key Save writes; each saved entry comes back as a new floor controller
            // object, not as a live one.
            var state = e.SomeObject.GetArray<PlayerGalleryFloorPicturesController>("gallery_pictures_state");
            foreach (PlayerGalleryFloorPicturesController pictureState in state)
            {
                IPlayerGalleryFloorPicturesController galleryFloorPicturesController = _playerGalleryPicturesControllers
                    .FirstOrDefault(t => t.Floor == pictureState.Floor);

                // Saved entries whose floor has no live controller are skipped.
                if (galleryFloorPicturesController != null)
                {
                    // State is moved by serializing the loaded copy into a fresh repository and
                    // deserializing it into the live controller. This keeps the instances whose
                    // events this class subscribed to.
                    IDataRepository dataRepository = new DataRepository();
                    pictureState.Serialize(dataRepository);
                    galleryFloorPicturesController.DeSerialize(dataRepository);
                }
            }

            // Listeners are notified once, after all floors are restored.
            OnChanged();
        }

        private void Save(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // Stores the live controller list itself under the key that Load reads back.
            e.SomeObject.Put("gallery_pictures_state", _playerGalleryPicturesControllers);
        }

        protected virtual void OnChanged()
        {
            var handler = Changed;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        protected virtual void OnPieceAdded(EventArgsGeneric<int, CollectedGalleryPicturePiece> e)
        {
            var handler = PieceAdded;
            if (handler != null) handler(this, e);
        }
    }
}
