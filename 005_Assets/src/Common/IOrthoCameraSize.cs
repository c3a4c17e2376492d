/*
 * Holds a camera and sets its size from pixels per unit and a cell coefficient, and sets its
 * position.
 */
using UnityEngine;

namespace Common
{
    public interface IOrthoCameraSize
    {
        Camera Camera { get; }

        void AssignCamera(Camera camera);

        void SetCameraSize(float pixelsPerUnit, float cellsCoef);

        void SetCameraPosition(Vector2 pos);
    }
}
