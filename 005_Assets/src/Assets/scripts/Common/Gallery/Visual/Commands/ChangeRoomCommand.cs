/*
 * Moves the gallery to a target room as a command: if the model already shows that picture number
 * it finishes at once, otherwise it sets the model's target and finishes when the model raises its
 * end-of-change event.
 */
using System;
using Common;

namespace Assets.scripts.Common.Gallery.Visual.Commands
{
    public class ChangeRoomCommand: Command
    {
        private readonly IGalleryPictureModel _galleryPictureModel;
        private readonly int _targetRoom;

        public ChangeRoomCommand(IGalleryPictureModel galleryPictureModel, int targetRoom)
        {
            _galleryPictureModel = galleryPictureModel;
            _targetRoom = targetRoom;
        }

        public override void Do()
        {
            if (_galleryPictureModel.CurrentPictureNumber != _targetRoom)
            {
                // The handler removes itself on the first end-of-change event, so later events from
                // the model do not call OnDone again.
                _galleryPictureModel.TargetPictureEndChanged += HandleTargetPictureEndChanged;
                // The handler is attached before this assignment so that an end event raised
                // during the setter is still caught.
                _galleryPictureModel.TargetPictureNumber = _targetRoom;
            }
            else
            {
                OnDone();
            }
        }

        private void HandleTargetPictureEndChanged(object sender, EventArgs e)
        {
            _galleryPictureModel.TargetPictureEndChanged -= HandleTargetPictureEndChanged;
            OnDone();
        }
    }
}
