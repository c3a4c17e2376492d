/*
 * Maps each GUI layer to the transform added for it and exposes a root transform.
 */
using UnityEngine;

public interface IGUILayerHolder
{
    Transform Transform { get; }

    void AddLayer(GUILayer layer, Transform tr);

    Transform GetLayer(GUILayer layer);
}
