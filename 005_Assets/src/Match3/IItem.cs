using UnityEngine;

namespace Match3
{
    public interface IItem
    {
        ItemType Type { get; }

        GameObject GameObject { get; }

        void UpdateVisual();

        void Hide();

        void MarkAsDeleted();
    }
}
