/*
 * Match3 helpers: the larger component of a Vector2Int, per-axis approximate Vector3 equality, and
 * a shared NullObject instance.
 */
using UnityEngine;
namespace Match3
{
    public static class M3Utils 
    {
        public static int GetMax(Vector2Int a) => a.x <= a.y ? a.y : a.x;

        public static bool Approximately(this Vector3 v1, Vector3 v2) => Mathf.Approximately(v1.x, v2.x) && Mathf.Approximately(v1.y, v2.y) && Mathf.Approximately(v1.z, v2.z);

        public static NullObject NullObject = new NullObject();
    }
}
