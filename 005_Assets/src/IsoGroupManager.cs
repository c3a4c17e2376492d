/*
 * Keeps named IsoGroups under the location map's transform. A group GameObject is created on first
 * use and destroyed once its last member leaves. An object belongs to at most one group, because
 * AddToGroup first removes it from every existing group, which may destroy those groups.
 */
using System.Collections.Generic;
using Match3Museum;
using UnityEngine;

public class IsoGroupManager: IIsoGroupManager
{
    private readonly ILocationMap _locationMap;
    private Dictionary<string, IIsoGroup> _groups = new Dictionary<string, IIsoGroup>();

    public IsoGroupManager(ILocationMap locationMap)
    {
        _locationMap = locationMap;
    }

    public void AddToGroup(string name, IsoTools.IsoObject isoObject)
    {
        // Iterates over a copy because RemoveFromGroup can delete the entry from _groups during
        // the loop.
        foreach (var group in new List<KeyValuePair<string, IIsoGroup>>(_groups))
        {
            RemoveFromGroup(group.Key, isoObject);
        }
        if (!_groups.ContainsKey(name))
        {
            GameObject groupObject = new GameObject(name);
            groupObject.transform.parent = _locationMap.Transform;
            IsoGroup isoGroup = groupObject.AddComponent<IsoGroup>();
            _groups[name] = isoGroup;
        }
        _groups[name].AddIsoObject(isoObject);
    }

    public void RemoveFromGroup(string name, IsoTools.IsoObject isoObject)
    {
        if (_groups.ContainsKey(name))
        {
            _groups[name].RemoveIsoObject(isoObject);
            if (_groups[name].IsEmpty)
            {
                RemoveGroup(name);
            }   
        }
        else
        {
            Debug.Log("IsoGroup: " + name + " does not exist");
        }
    }

    public void RemoveGroup(string name)
    {
        if (_groups.ContainsKey(name))
        {
            // RemoveIsoGroup restores the members' sorting and destroys the GameObject before the
            // entry is dropped.
            _groups[name].RemoveIsoGroup();
            _groups.Remove(name);
        }
        else
        {
            Debug.Log("IsoGroup: " + name + " does not exist");
        }
    }
}

public interface IIsoGroupManager
{
    void AddToGroup(string name, IsoTools.IsoObject isoObject);

    void RemoveFromGroup(string name, IsoTools.IsoObject isoObject);

    void RemoveGroup(string name);
}
