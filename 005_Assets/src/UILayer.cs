/*
 * Tags a transform with the key GUILayerHolder registers it under.
 */
using UnityEngine;

public class UILayer : MonoBehaviour
{
    public GUILayer layer;
}
