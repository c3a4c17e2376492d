/*
 * Groups a center position, a rotation angle and a scale vector into one value.
 */
using Assets.scripts.Common;
using UnityEngine;

namespace Match3
{
    public class TreasuryVisualData
    {
        public Vector3 center;
        public float angle;
        public Vector3 scale;
    }
}
