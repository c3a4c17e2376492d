/*
 * Sets an orthographic camera's size and position from a configured base screen width.
 * AssignCamera has to run before either setter, because both act on the stored camera.
 */
using UnityEngine;

namespace Common
{
    public class OrthoCameraSize : IOrthoCameraSize
    {
        private readonly ICameraConfig                    _cameraConfig;
        private          UnityEngine.Camera               _camera;
        public           UnityEngine.Camera               Camera => _camera;


        public OrthoCameraSize(ICameraConfig cameraConfig)
        {
            _cameraConfig = cameraConfig;
        }

        public void AssignCamera(Camera camera)
        {
            _camera = camera;
        }

        public void SetCameraSize(float pixelsPerUnit, float cellsCoef)
        {
            float maxAspect        = 2f;
            float windowsaspect    = (float)Screen.width / (float)Screen.height;
            // Screens wider than 2:1 are treated as exactly 2:1, so they all get the same size.
            if (windowsaspect > maxAspect)
            {
                windowsaspect = maxAspect;
            }
            // Example: base width 1080, aspect 0.5, 100 pixels per unit and coefficient 1 give
            // 1080 / (0.5 × 2 × 100) = 10.8. A wider screen gives a smaller size.
            float cameraOrthoWidth = _cameraConfig.BaseScreenWidth / (windowsaspect * 2f * pixelsPerUnit) * cellsCoef;
            _camera.orthographicSize = cameraOrthoWidth;
        }

        public void SetCameraPosition(Vector2 pos)
        {
            _camera.transform.localPosition = pos;
        }
    }
}
