/*
 * A plain board item wrapping its type and GameObject. Its layer-2 type is its own type, it is
 * never a dummy, and marking it deleted drops its Hp from 1 to 0.
 */
using UnityEngine;

namespace Match3
{
    public class Item : IItem
    {
        public Item(ItemType type, GameObject gameObject)
        {
            Type = type;
            GameObject = gameObject;
        }

        public ItemType Type { get; private set; }

        public GameObject GameObject { get; private set; }

        public bool IsDeleted { get; private set; }

        public ItemType Layer2Item => Type;

        public int Hp => IsDeleted ? 0 : 1;

        public bool IsDummy()
        {
            return false;
        }

        public void UpdateVisual()
        {
            // Refreshing the visual only renames the GameObject after the item's type.
            GameObject.name = Type.ToString();
        }

        public void Hide()
        {
            GameObject.SetActive(false);
        }

        public void MarkAsDeleted()
        {
            IsDeleted = true;
        }
    }
}
