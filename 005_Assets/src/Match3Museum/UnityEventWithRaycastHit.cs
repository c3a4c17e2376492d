/*
 * Serializable UnityEvent subclass so inspector fields can hold RaycastHit listeners.
 */
using System;
using UnityEngine.Events;

namespace Match3Museum
{
    [Serializable]
    public class UnityEventWithRaycastHit : UnityEvent<UnityEngine.RaycastHit>
    {
    }
}
