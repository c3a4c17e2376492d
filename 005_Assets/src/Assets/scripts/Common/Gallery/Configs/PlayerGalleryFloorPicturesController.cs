/*
 * Tracks which floor-picture pieces of one floor the player has collected, keyed by room index and
 * piece number, against the room layouts in FloorData. Pieces enter the set only through
 * AddCollectedPiece, which skips pieces already present and raises PieceAdded for each new one.
 * The public add methods then raise Changed once per call. Queries compare the set with each
 * room's RowsCount times ColumnsCount, and Serialize and DeSerialize move the set and floor number
 * to and from a repository.
 */
using Common;
using Match3Museum;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;
using IDataRepository = Match3Museum.IDataRepository;

namespace Assets.scripts.Common.Gallery.Configs
{
    /// <summary>
    /// Отслеживает ситуацию с картинкой пола.
    /// Какие фрагменты картинок уже собраны и т.д.
    /// </summary>
    public class PlayerGalleryFloorPicturesController : IPlayerGalleryFloorPicturesController, ISerializableToRepository
    {
        /// <summary>
        /// Duplicates are decided by the piece type's own equality. Reset and DeSerialize replace
        /// this instance instead of clearing it.
        /// </summary>
        private HashSet<CollectedGalleryPicturePiece> _collectedPieces = new HashSet<CollectedGalleryPicturePiece>();

        private readonly FloorData _floorData;

        #region Inject

        [Inject]
        public PlayerGalleryFloorPicturesController(FloorData floorData, int floor)
        {
            _floorData = floorData;
            Floor = floor;
        }

        #endregion

        /// <summary>
        /// Leaves _floorData null, so RoomsCount and every member that reads room layouts need the
        /// injected constructor.
        /// </summary>
        public PlayerGalleryFloorPicturesController()
        {
        }

        public event EventHandler Changed;
        public event EventHandler<EventArgsGeneric<CollectedGalleryPicturePiece>> PieceAdded;

        public int Floor { get; private set; }

        public int RoomsCount
        {
            get { return _floorData.Rooms.Count; }
        }

        /// <summary>
        /// Функция, показывающая, можно ли получить картинку комнаты бесплатно.
        /// </summary>
        /// <returns><c>true</c>, если картинку можно получить бесплатно, <c>false</c> в обратном случае.</returns>
        public bool CanBeObtainedForFree(int room)
        {
            // Out-of-range rooms count as not free, so any index can be passed.
            if (room < 0 || room >= RoomsCount)
            {
                return false;
            }

            return _floorData.Rooms[room].PictureDescription.CanBeObtainedForFree;
        }

        /// <summary>
        /// Рандомно добавляет фрагменты картинок пола в прогресс игрока.
        /// </summary>
        public List<CollectedGalleryPicturePiece> AddRandomFreePieces(int piecesCount)
        {
            List<CollectedGalleryPicturePiece> pieces = new List<CollectedGalleryPicturePiece>();
            // Candidates are all not-yet-collected pieces of every free room, with piece numbers
            // running from 0 to ColumnsCount*RowsCount-1.
            for (int i = 0; i < _floorData.Rooms.Count; i++)
            {
                if (!_floorData.Rooms[i].PictureDescription.CanBeObtainedForFree)
                {
                    continue;
                }
                for (int j = 0; j < _floorData.Rooms[i].PictureDescription.ColumnsCount *
                     _floorData.Rooms[i].PictureDescription.RowsCount; j++)
                {
                    CollectedGalleryPicturePiece playerPiece = new CollectedGalleryPicturePiece(i, j);
                    if (!_collectedPieces.Contains(playerPiece))
                    {
                        pieces.Add(playerPiece);
                    }
                }
            }
            // After Shuffle, the list is cut to its first piecesCount entries. Example: 7
            // candidates and a request of 3 give RemoveRange(3, 4); a request of 10 is clamped to
            // 7 and removes nothing.
            pieces.Shuffle();
            piecesCount = Mathf.Min(piecesCount, pieces.Count);
            pieces.RemoveRange(piecesCount, pieces.Count - piecesCount);

            // Copies of the chosen pieces go into the set, while the returned list holds the
            // pieces themselves. Changed fires even when nothing was added.
            foreach (CollectedGalleryPicturePiece piece in pieces.Select(p => new CollectedGalleryPicturePiece(p.Room, p.PieceNumber)))
            {
                AddCollectedPiece(piece);
            }
            OnChanged();

            return pieces;
        }

        /// <summary>
        /// Добавляет заранее определённые фрагменты картинки пола комнаты в список собранных игроком.
        /// </summary>
        public void AddPieces(List<CollectedGalleryPicturePiece> pieces)
        {
            // Already collected pieces are skipped without an event, but Changed is still raised
            // once.
            foreach (CollectedGalleryPicturePiece piece in pieces)
            {
                AddCollectedPiece(piece);
            }
            OnChanged();
        }

        /// <summary>
        /// Добавляет всю собранную картинку комнаты в коллекцию прогресса игрока
        /// </summary>
        public void AddPicture(int room)
        {
            // An invalid room returns before any event is raised.
            if (room >= _floorData.Rooms.Count || room < 0)
            {
                return;
            }

            for (int i = 0; i < _floorData.Rooms[room].PictureDescription.ColumnsCount *
                _floorData.Rooms[room].PictureDescription.RowsCount; i++)
            {
                AddCollectedPiece(new CollectedGalleryPicturePiece(room, i));
            }

            OnChanged();
        }

        private void AddCollectedPiece(CollectedGalleryPicturePiece piece)
        {
            if (!_collectedPieces.Contains(piece))
            {
                _collectedPieces.Add(piece);
                OnPieceAdded(new EventArgsGeneric<CollectedGalleryPicturePiece>(piece));
            }
        }

        /// <summary>
        /// Проверяет, собрана ли картинка комнаты целиком
        /// </summary>
        public bool IsPictureCollected(int room)
        {
            // A room is complete when its collected count equals its tile count, for example 12
            // for a picture of 3 rows and 4 columns. Out-of-range rooms are never complete.
            if (room >= 0 && room < RoomsCount)
            {
                int picTiles = _floorData.Rooms[room].PictureDescription.RowsCount *
                               _floorData.Rooms[room].PictureDescription.ColumnsCount;
                return GetCollectedPiecesCount(room) == picTiles;
            }
            return false;
        }
        public int GetCollectedPiecesCount(int? room)
        {
            // A null room counts the pieces of all rooms on this floor.
            return _collectedPieces.Count(p => !room.HasValue || p.Room == room.Value);

        }

        /// <summary>
        /// A null room sums the tiles of every room, and an out-of-range room yields 0.
        /// </summary>
        public int GetTotalPiecesCount(int? room)
        {
            if (room.HasValue)
            {
                if (room >= 0 && room < RoomsCount)
                {
                    return _floorData.Rooms[room.Value].PictureDescription.RowsCount *
                          _floorData.Rooms[room.Value].PictureDescription.ColumnsCount;
                }
                return 0;
            }
            return _floorData.Rooms.Sum(r => r.PictureDescription.RowsCount * r.PictureDescription.ColumnsCount);
        }

        public IEnumerable<CollectedGalleryPicturePiece> GetCollectedPieces(int? room)
        {
            // A null room returns the live set itself. A room filter runs lazily against the set
            // present at this call, so a later Reset or DeSerialize does not show through it.
            return room.HasValue ? _collectedPieces.Where(p => p.Room == room.GetValueOrDefault() && room.HasValue) : _collectedPieces;
        }

        public void Serialize(IDataRepository repo)
        {
            // Pieces are stored as a list under "c" and the floor under "floor"; DeSerialize reads
            // the same keys.
            repo.Put("c", _collectedPieces.ToList());
            repo.Put("floor", Floor);
        }

        public bool DeSerialize(IDataRepository dic)
        {
            // Replaces the whole set from the stored array. A missing floor key falls back to 0.
            _collectedPieces = new HashSet<CollectedGalleryPicturePiece>(dic.GetArray<CollectedGalleryPicturePiece>("c"));
            Floor = dic.Get("floor",0);

            return true;
        }

        public void Reset()
        {
            // Clears the collected pieces only; Floor is kept and no event is raised.
            _collectedPieces = new HashSet<CollectedGalleryPicturePiece>();
        }

        protected virtual void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnPieceAdded(EventArgsGeneric<CollectedGalleryPicturePiece> e)
        {
            EventHandler<EventArgsGeneric<CollectedGalleryPicturePiece>> handler = PieceAdded;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
