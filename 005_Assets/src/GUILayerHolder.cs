/*
 * Maps GUILayer values to Transforms. Awake fills the map from the UILayer components under this
 * object, and AddLayer can add to it later.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUILayerHolder : MonoBehaviour, IGUILayerHolder
{
    private Dictionary<GUILayer, Transform> _layers = new Dictionary<GUILayer, Transform>();

    #region Properties

    public Transform Transform { get { return transform; } }

    #endregion

    #region Methods

    public void AddLayer(GUILayer layer, Transform tr)
	{
        _layers[layer] = tr;
	}

	public Transform GetLayer(GUILayer layer)
	{
		if (_layers.ContainsKey(layer))
		{
			return _layers[layer];
		}

        // An unregistered layer yields null.
        return null;
	}

    #endregion

    #region Life_Circe

    private void Awake()
	{
        // Passing true includes inactive children.
        var layers = GetComponentsInChildren<UILayer>(true);
        foreach (var x in layers)
        {
            // Add throws on duplicate layer values, unlike AddLayer, which overwrites.
            _layers.Add(x.layer, x.transform);
        }

	}


	#endregion
}
