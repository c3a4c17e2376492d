/*
 * A loaded map's visual: its root transform and its ghost points.
 */
using UnityEngine;

namespace Match3Museum
{
    public interface ILocationVisual
    {
        Transform Transform { get; }

        GhostPoint[] GetGhostsPoints();
    }
}
