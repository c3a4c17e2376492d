using UnityEngine;

namespace Match3
{
    public interface ISlot
    {
        int Index { get; }

        Vector2Int SlotIndices { get; }

        Vector3 Position { get; }

        IItem Item { get; set; }

        ItemType Layer2Item { get; }

        bool IsMatchingItem { get; }
    }
}
