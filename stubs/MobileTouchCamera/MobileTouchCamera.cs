// Stand-in for Mobile Touch Camera (BitBender Games' Unity asset that the game's map camera is built on; outside code, not rebuilt): a drag of the pointer (mouse button 0) moves the assigned camera so that the dragged point stays under the pointer, a pinch (the "Mouse ScrollWheel" axis) zooms, and the camera's centre is kept within the boundaries.
using Match3Museum;
using UnityEngine;

namespace BitBenderGames
{
    public class MobileTouchCamera : MonoBehaviour, IMobileTouchCamera
    {
        private Camera _camera;
        private Vector3 _lastPointer;
        private bool _dragging;

        public Vector2 BoundaryMin { get; set; }
        public Vector2 BoundaryMax { get; set; }
        public float CamZoomMin { get; set; } = 2f;
        public float CamZoomMax { get; set; } = 10f;

        public void AssignCamera(Camera camera)
        {
            _camera = camera;
        }

        public void ResetCameraBoundaries()
        {
            if (_camera == null)
            {
                return;
            }
            var position = _camera.transform.position;
            position.x = Mathf.Clamp(position.x, BoundaryMin.x, BoundaryMax.x);
            position.y = Mathf.Clamp(position.y, BoundaryMin.y, BoundaryMax.y);
            _camera.transform.position = position;
        }

        private void Update()
        {
            if (_camera == null)
            {
                return;
            }
            if (Input.GetMouseButtonDown(0))
            {
                _dragging = true;
            }
            else if (_dragging)
            {
                _camera.transform.position += _camera.ScreenToWorldPoint(_lastPointer) - _camera.ScreenToWorldPoint(Input.mousePosition);
            }
            _dragging &= !Input.GetMouseButtonUp(0);
            _lastPointer = Input.mousePosition;
            var pinch = Input.GetAxis("Mouse ScrollWheel");
            if (pinch != 0f)
            {
                _camera.orthographicSize = Mathf.Clamp(_camera.orthographicSize - pinch, CamZoomMin, CamZoomMax);
            }
            ResetCameraBoundaries();
        }
    }
}
