using UnityEngine;

namespace Match3
{
    public interface IItem
    {
        ItemType Type { get; }

        GameObject GameObject { get; }

        /// <summary>
        /// The item's type on the board's item layer (covers would be the first layer).
        /// </summary>
        ItemType Layer2Item { get; }

        int Hp { get; }

        bool IsDummy();

        void UpdateVisual();

        void Hide();

        void MarkAsDeleted();
    }
}
