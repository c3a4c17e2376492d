/*
 * Declares an item behaviour that reacts to a collision with another item behaviour.
 */
namespace Match3
{
    public interface IItemBehaviour
    {
        void HandleCollision(IItemBehaviour other);
    }
}
