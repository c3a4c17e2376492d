using System;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// Moves the map camera to a point of the map: Launched when it starts, Moved when it arrives.
    /// </summary>
    public interface ICameraMover
    {
        event EventHandler Launched;
        event EventHandler Moved;

        bool IsMoving { get; }

        void MoveCamera(Vector3 point, float time, EasingFunction.Ease ease);
    }
}
