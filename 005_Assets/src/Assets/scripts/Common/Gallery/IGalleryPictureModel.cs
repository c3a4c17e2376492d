/*
 * Holds a current and a target picture number, each raising its own change event that carries an
 * int. Three parameterless methods sit alongside, paired by name with the TargetPictureEndChanged,
 * PicturesStartChanging and PicturesStopChanging events.
 */
using System;
using Common;

namespace Assets.scripts.Common.Gallery
{
    public interface IGalleryPictureModel
    {
        event EventHandler<EventArgsGeneric<int>> CurrentPictureChanged;
        event EventHandler<EventArgsGeneric<int>> TargetPictureChanged;
        event EventHandler TargetPictureEndChanged;
        event EventHandler PicturesStartChanging;
        event EventHandler PicturesStopChanging;

        int CurrentPictureNumber { get; set; }
        int TargetPictureNumber { get; set; }

        void EndTargetPictureChanged();
        void StartPicturesChanging();
        void StopPicturesChanging();
    }
}
