/*
 * Stores attach point names in a serialized asset hidden from the inspector. The getter returns
 * the live list, and adding keeps duplicates.
 */
using System.Collections.Generic;
using UnityEngine;

public class AttachConfig : ScriptableObject, IAttachConfig
{
    [HideInInspector]
    [SerializeField]
    private List<string> _attachPointNames = new List<string>();

    public List<string> GetAllAttachPointNames()
    {
        return _attachPointNames;
    }

    public void AddAttachPointName(string name)
    {
        _attachPointNames.Add(name);
    }
}
