/*
 * Inventory item kinds; Undefined marks a currency the inventory refuses.
 */
namespace Match3Museum
{
    public enum PlayerInventoryItem
    {
        Undefined
    }
}
