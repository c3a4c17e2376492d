/*
 * Serialized, inspector-hidden list of iso tags; GetAllTags returns the live list and AddTag keeps
 * duplicates.
 */
using System.Collections.Generic;
using UnityEngine;

public class IsoConfig : ScriptableObject, IIsoConfig
{
    [HideInInspector]
    [SerializeField]
    private List<string> _isoTags = new List<string>();

    public void AddTag(string tag)
    {
        _isoTags.Add(tag);
    }

    public List<string> GetAllTags()
    {
        return _isoTags;
    }
}
