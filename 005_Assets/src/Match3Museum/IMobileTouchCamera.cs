using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// The touch camera of the map: drag and pinch move the assigned camera within the boundaries.
    /// </summary>
    public interface IMobileTouchCamera
    {
        Vector2 BoundaryMin { get; set; }

        Vector2 BoundaryMax { get; set; }

        void AssignCamera(Camera camera);

        void ResetCameraBoundaries();
    }
}
