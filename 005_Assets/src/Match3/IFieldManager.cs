using System;
using Common;
using UnityEngine;

namespace Match3
{
    public interface IFieldManager
    {
        event EventHandler<EventArgsGeneric<bool>> LastMovedStateChanged;

        /// <summary>
        /// Raised when the board is still again after a swap.
        /// </summary>
        event EventHandler ItemsMoveFinished;

        IFieldVisual FieldVisual { get; }

        /// <summary>
        /// True from a swap until the board is still again.
        /// </summary>
        bool LastMovedState { get; set; }

        void CreateField();

        void CreateItem(ISlot slot, ItemType type, Vector3 position);

        void RemoveItem(ISlot slot);

        void MoveItem(ISlot to, IItemMoveBehaviour behaviour);
    }
}
