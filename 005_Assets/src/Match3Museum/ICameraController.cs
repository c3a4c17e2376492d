/*
 * Controls a Unity Camera given to Initialize: its rect, boundaries and 2D position.
 */
using UnityEngine;

namespace Match3Museum
{
    public interface ICameraController
    {
        Rect CameraRect { get; }

        void Initialize(Camera camera);

        void ResetCameraBoundaries();

        void SetCameraPosition(Vector2 pos);

        Vector2 GetCameraPosition();
    }
}
