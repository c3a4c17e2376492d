/*
 * A Unity isometric object whose box encloses a set of member IsoObjects. Each frame it recomputes
 * its iso position and size from the members. It then disables their own sorting and sets each
 * member's z from its screen y relative to the box's screen-space floor centre, so the members
 * sort as one block. Adding a member turns its Sorting flag off, and removing one turns it back
 * on.
 */
using System.Collections.Generic;
using UnityEngine;

public class IsoGroup : IsoTools.IsoObject, IIsoGroup
{
    [SerializeField]
    private readonly List<IsoTools.IsoObject> _isoObjects = new List<IsoTools.IsoObject>();

    private void Update()
    {
        if (IsEmpty)
        {
            size = Vector3.zero;
            return;
        }
        UpdateIsoBox();
        var centerFloor = GetCenterFloor();
        var originalBoxPos = Internal.Transform.position;
        foreach (var io in _isoObjects)
        {
            io.Internal.Sorting = false;
            var tempPos = io.Internal.Transform.position;
            // Example: with box z 10, member y 4 and floor centre y 3, the member gets z 11. A
            // member higher on screen gets a larger z.
            tempPos.z = originalBoxPos.z + tempPos.y - centerFloor.y;
            io.Internal.Transform.position = tempPos;
        }
    }

    private void UpdateIsoBox()
    {
        // Indexes the first member, so this needs a non-empty list, which Update's IsEmpty check
        // guarantees.
        var isoX = _isoObjects[0].position.x;
        var isoMaxY = _isoObjects[0].position.y + _isoObjects[0].size.y;
        var isoMinY = _isoObjects[0].position.y;
        var isoMaxX = _isoObjects[0].position.x + _isoObjects[0].size.x;
        var isoMaxZ = _isoObjects[0].size.z;
        foreach (var io in _isoObjects)
        {
            var pos = io.position;
            var size = io.size;
            isoX = Mathf.Min(isoX, pos.x);
            isoMaxY = Mathf.Max(isoMaxY, pos.y + size.y);
            isoMaxX = Mathf.Max(isoMaxX, pos.x + size.x);
            isoMinY = Mathf.Min(isoMinY, pos.y);
            isoMaxZ = Mathf.Max(isoMaxZ, size.z);
        }
        // The box's iso z is fixed at 0, and its height is the tallest member's size.z, not the
        // highest top.
        position = new Vector3(isoX, isoMinY, 0);
        size = new Vector3(isoMaxX - isoX, isoMaxY - isoMinY, isoMaxZ);
    }

    private Vector2 GetCenterFloor()
    {
        return isoWorld.IsoToScreen(position + new Vector3(size.x/2, size.y/2));
    }

    public bool IsEmpty
    {
        get { return _isoObjects.Count == 0; }
    }

    public void AddIsoObject(IsoTools.IsoObject isoObject)
    {
        if (!_isoObjects.Contains(isoObject))
        {
            isoObject.Internal.Sorting = false;
            _isoObjects.Add(isoObject);
        }
    }

    public void RemoveIsoObject(IsoTools.IsoObject isoObject)
    {
        if (_isoObjects.Contains(isoObject))
        {
            isoObject.Internal.Sorting = true;
            _isoObjects.Remove(isoObject);
        }
    }

    public void RemoveIsoGroup()
    {
        foreach (var io in _isoObjects)
        {
            io.Internal.Sorting = true;
        }
        _isoObjects.Clear();
        DestroyImmediate(gameObject);
    }
}

public interface IIsoGroup
{
    bool IsEmpty { get; }

    void AddIsoObject(IsoTools.IsoObject isoObject);

    void RemoveIsoObject(IsoTools.IsoObject isoObject);

    void RemoveIsoGroup();
}
