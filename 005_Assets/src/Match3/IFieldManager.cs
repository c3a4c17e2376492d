using UnityEngine;

namespace Match3
{
    public interface IFieldManager
    {
        void CreateField();

        void CreateItem(ISlot slot, ItemType type, Vector3 position);

        void RemoveItem(ISlot slot);

        void MoveItem(ISlot to, IItemMoveBehaviour behaviour);
    }
}
