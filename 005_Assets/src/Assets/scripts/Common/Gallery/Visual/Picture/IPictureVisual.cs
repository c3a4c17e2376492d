/*
 * Disposable picture made of indexed pieces. It loads a GalleryPictureInfo, toggles and locates
 * pieces by index, and plays a done effect.
 */
using System;
using UnityEngine;

namespace Assets.scripts.Common.Gallery.Visual.Picture
{
    public interface IPictureVisual : IDisposable
    {
        void UpdatePicture(GalleryPictureInfo picture);
        void SetActivePiece(int index, bool active);
        void PlayPictureDoneFX();
        Transform GetPieceTransform(int index);
    }
}
