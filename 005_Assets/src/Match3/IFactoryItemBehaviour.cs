/*
 * Declares a factory that creates an IItemBehaviour for a given ItemBehaviourType.
 */
namespace Match3
{
    public interface IFactoryItemBehaviour
    {
        IItemBehaviour Create(ItemBehaviourType type);
    }
}
