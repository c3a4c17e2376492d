/*
 * Offers gallery picture operations keyed by floor and room. They cover adding free random or
 * given pieces, adding or buying a whole room picture, and querying collected and total piece
 * counts, room counts and collection state.
 */
using System;
using System.Collections.Generic;
using Common;

namespace Assets.scripts.Common.Gallery.Configs
{
    public interface IPlayerGalleryPicturesController
    {
        event EventHandler Changed;
        event EventHandler<EventArgsGeneric<int, CollectedGalleryPicturePiece>> PieceAdded;

        List<CollectedGalleryPicturePiece> AddRandomFreePieces(int floor, int pieces);

        /// <summary>
        /// Count and total queries take a nullable floor and room, while GetCollectedPieces
        /// requires a floor.
        /// </summary>
        int GetCollectedPiecesCount(int? floor, int? room);
        int GetTotalPiecesCount(int? floor, int? room);
        IEnumerable<CollectedGalleryPicturePiece> GetCollectedPieces(int floor, int? room);
        int GetRoomsCount(int floor);
        bool CanBeObtainedForFree(int floor, int room);
        void AddPieces(int floor, List<CollectedGalleryPicturePiece> pieces);
        void AddPicture(int floor, int room);
        bool IsPictureCollected(int floor, int room);
        void BuyPicture(int floor, int room);
    }
}
