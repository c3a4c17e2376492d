/*
 * Two commands drive the chest window's piece animations. PicturePieceMoveCommand converts the
 * world position of one piece in the current room, and the picture's width, into the local space
 * of the window's canvas rectangle. It then asks the window to animate piece _index there and
 * finishes when the window's callback fires. PicturePieceHideCommand asks the window to hide piece
 * _index and likewise finishes on the callback.
 */
using System;
using Assets.scripts.Common.Gallery.Visual.Scroll;
using Common;
using UnityEngine;

namespace Assets.scripts.Common.Gallery.Visual.Commands
{
    public class PicturePieceMoveCommand: Command
    {
        private readonly Match3Museum.IOpenChestWindow _openChestWindow;
        private readonly IGalleryLocationController _galleryLocationController;
        private readonly IGalleryConfig _galleryConfig;
        private readonly IGalleryFloorHolder _floorHolder;
        private int _index;
        private int _roomNumber;
        private int _pieceNumber;

        public PicturePieceMoveCommand(Match3Museum.IOpenChestWindow openChestWindow, IGalleryLocationController galleryLocationController,
            IGalleryConfig galleryConfig, IGalleryFloorHolder floorHolder, int index, int roomNumber, int pieceNumber)
        {
            _openChestWindow = openChestWindow;
            _galleryLocationController = galleryLocationController;
            _galleryConfig = galleryConfig;
            _floorHolder = floorHolder;
            _index = index;
            _roomNumber = roomNumber;
            _pieceNumber = pieceNumber;
        }

        
        public override void Do()
        {
            var rt = _openChestWindow.CanvasRectTransform;
            
            // Cameras are picked by their position in Camera.allCameras: index 1 projects world
            // points to the screen and index 2 is passed as the camera of the canvas rectangle, so
            // the order of that array decides which cameras these are.
            var canvasCamera = UnityEngine.Camera.allCameras[1];
            var galleryCamera = UnityEngine.Camera.allCameras[2];

            var zeroScreenPoint = canvasCamera.WorldToScreenPoint(Vector3.zero);
            var rightScreenPoint = canvasCamera.WorldToScreenPoint(Vector3.right);
            var vectorA = new Vector2();
            var vectorC = new Vector2();
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, zeroScreenPoint, galleryCamera, out vectorA);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, rightScreenPoint, galleryCamera, out vectorC);

            // Projecting the world origin and one unit along x gives the length of one world unit
            // in canvas-local units; e.g. if they land at x 100 and 150, scale is 50.
            var scale = vectorC.x - vectorA.x;
            float size = _galleryConfig.GetFloorData(_floorHolder.CurrentFloor).Rooms[_roomNumber].PictureDescription.Width;
            // Both components are half the scaled picture width: a width of 4 with a scale of 50
            // gives (100, 100).
            var scaleVector = new Vector2(size * scale / 2, size * scale / 2);

            var visualItems = _galleryLocationController.GetVisualItems();
            // Index 1 of the visual items is taken as the room being shown, and it must be a
            // RoomVisual, because the cast gives null otherwise and the piece lookup below would
            // fail.
            IScrollableVisualItem currentVisualItem = visualItems[1];
            var element = currentVisualItem as RoomVisual;

            Transform pieceTransform = element.GetPicturePieceTransform(_pieceNumber);

            var pieceScreenPoint = canvasCamera.WorldToScreenPoint(pieceTransform.position);
            var vectorB = new Vector2();
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, pieceScreenPoint, galleryCamera, out vectorB);

            _openChestWindow.AnimationPieceMove(_index, vectorB, scaleVector, delegate(object sender, EventArgs args)
                {
                    OnDone();
                });
        }
    }

    public class PicturePieceHideCommand: Command
    {
        private readonly Match3Museum.IOpenChestWindow _openChestWindow;
        private readonly int _index;

        public PicturePieceHideCommand(Match3Museum.IOpenChestWindow openChestWindow, int index)
        {
            _openChestWindow = openChestWindow;
            _index = index;
        }

        public override void Do()
        {
            _openChestWindow.AnimationPieceHide(_index, delegate(object sender, EventArgs args)
            {
                OnDone();
            });
        }
    }
}
