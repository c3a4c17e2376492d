/*
 * View model for one scrollable room. It exposes the room's picture, status dictionaries for
 * interactives and pieces, and its collected state, and raises change events for them. Room
 * changes are bracketed by start and finish calls that take a source string.
 */
using System;
using System.Collections.Generic;
using Assets.scripts.Common.Gallery.Visual.Picture;
using Common;

namespace Assets.scripts.Common.Gallery.Visual.Scroll
{
    public interface IRoomViewModel : IScrollItemViewModel, IDisposable
    {
        /// <summary>
        /// InteractiveChanged carries a string and a bool, and PicturePieceChanged an int and a
        /// bool, matching the key and value types of the two status dictionaries.
        /// </summary>
        event EventHandler<EventArgsGeneric<string, bool>> InteractiveChanged;
        event EventHandler<EventArgsGeneric<int, bool>> PicturePieceChanged;
        event EventHandler PictureDone;
        event EventHandler RoomChangesStarted;
        event EventHandler RoomChangesFinished;
        bool ActiveChangesInProgress { get; }
        GalleryPictureInfo Picture { get; }
        Dictionary<string, bool> InteractivesStatus { get; }
        Dictionary<int, bool> PicturePiecesStatus { get; }
        bool IsPictureCollected { get; }
        void BuyPicure();
        void StartRoomChanges(string source);
        void FinishRoomChanges(string source);
        void ShowPiece(int index);
        void HidePiece(int index);
    }
}
