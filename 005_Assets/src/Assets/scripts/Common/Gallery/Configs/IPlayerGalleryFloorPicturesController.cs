/*
 * Holds one floor's collected picture pieces per room, and can be serialized through
 * ISerializableToRepository. Pieces arrive either as free random picks or as a given list, or a
 * room's whole picture is added at once. Changed and PieceAdded report updates, and Reset clears
 * the state.
 */
using System;
using System.Collections.Generic;
using Common;

namespace Assets.scripts.Common.Gallery.Configs
{
    public interface IPlayerGalleryFloorPicturesController : ISerializableToRepository
    {
        event EventHandler Changed;

        event EventHandler<EventArgsGeneric<CollectedGalleryPicturePiece>> PieceAdded;

        int Floor { get; }
        int RoomsCount { get; }
        bool CanBeObtainedForFree(int room);
        List<CollectedGalleryPicturePiece> AddRandomFreePieces(int piecesCount);
        void AddPieces(List<CollectedGalleryPicturePiece> pieces);
        void AddPicture(int room);
        bool IsPictureCollected(int room);
        int GetCollectedPiecesCount(int? room);
        int GetTotalPiecesCount(int? room);
        IEnumerable<CollectedGalleryPicturePiece> GetCollectedPieces(int? room);
        void Reset();
    }
}
