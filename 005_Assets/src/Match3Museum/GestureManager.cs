/*
 * Declares a concrete RaycastHit2D event type that Unity can serialize and show in the inspector,
 * and a plain holder of pinch gesture values.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Match3Museum
{
    [Serializable]
    public class UnityEventWithRaycastHit2D : UnityEvent<RaycastHit2D>
    {
    }

    public class PinchUpdateData
    {
        public Vector3 pinchCenter;
        public float pinchDistance;
        public float pinchStartDistance;
        public float pinchAngleDelta;
        public float pinchAngleDeltaNormalized;
        public float pinchTiltDelta;
        public float pinchTotalFingerMovement;
    }
}
