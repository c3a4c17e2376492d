/*
 * Maps positions between the game, UI and UI mask cameras by projecting a world point to viewport
 * coordinates with one camera and back to world space with another. The three cameras are fetched
 * from the UI root once in the constructor and cached, so they must exist by then. The local
 * variants then express the UI-space point relative to a UI transform.
 */
using UnityEngine;

namespace Match3Museum
{
    public class PositionConverter : IPositionConverter
    {
        Camera _cameraGame, _cameraUI, _cameraUIMask;
        readonly IUIRoot _uiRoot;

        public PositionConverter(IUIRoot uiRoot)
        {
            _uiRoot = uiRoot;
            _cameraGame = _uiRoot.GetCameraByTag(CameraTag.Camera_Game);
            _cameraUI = _uiRoot.GetCameraByTag(CameraTag.Camera_UI);
            _cameraUIMask = _uiRoot.GetCameraByTag(CameraTag.Camera_UI_Mask);
        }
        
        public Vector3 ConvertPositionFromGameToUIWorld(Vector3 pos)
        {
            // The viewport z keeps the distance from the game camera, so the UI camera places the
            // point at that same depth.
            var localPos = _cameraGame.WorldToViewportPoint(pos);
            return _cameraUI.ViewportToWorldPoint(localPos);
        }

        public Vector3 ConvertPositionFromGameToUIMaskWorld(Vector3 pos)
        {
            var localPos = _cameraGame.WorldToViewportPoint(pos);
            return _cameraUIMask.ViewportToWorldPoint(localPos);
        }

        public Vector3 ConvertPositionFromWorldUIToUIMaskWorld(Vector3 pos)
        {
            var pos2 = _cameraUI.WorldToViewportPoint(pos);
            return _cameraUIMask.ViewportToWorldPoint(pos2);
        }

        public Vector3 ConvertPositionFromGameToUILocal(Vector3 pos, Transform parent = null)
        {
            // A null parent falls back to the UI root's main transform.
            if(parent == null) parent = _uiRoot.MainTransform;
            
            var localPos = _cameraGame.WorldToViewportPoint(pos);
            var worldPos = _cameraUI.ViewportToWorldPoint(localPos);
            return parent.InverseTransformPoint(worldPos);
        }

        public Vector3 ConvertWorldUIToLocalUI(Vector3 worldUIpos)
        {
            return _uiRoot.MainTransform.InverseTransformPoint(worldUIpos);
        }

        public Vector3 ConvertPositionFromUIToGame(Vector3 pos)
        {
            // Reverses the game-to-UI mapping, carrying the depth from the UI camera over to the
            // game camera.
            var uiPos = _cameraUI.WorldToViewportPoint(pos);
            return _cameraGame.ViewportToWorldPoint(uiPos);
        }
    }
}
