/*
 * Facing: none, left or right.
 */
using UnityEngine;

namespace Fungus
{
    public enum FacingDirection
    {
        None,
        Left,
        Right
    }
}
