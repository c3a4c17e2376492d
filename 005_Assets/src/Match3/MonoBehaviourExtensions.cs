/*
 * Treats an object as null when it is a null reference or when its own Equals override reports it
 * equal to null.
 */
using UnityEngine;

namespace Match3
{
    public static class MonoBehaviourExtensions
    {
        public static bool IsNull(this object monoObject) => monoObject == null || monoObject.Equals((object)null);
    }
}
