/*
 * Trash behaviour that the factory returns for the trash type; overrides collision handling.
 */
namespace Match3
{
    public class TrashBehaviour : ItemBehaviour
    {
        public TrashBehaviour()
        {
            
        }

        public override void HandleCollision(IItemBehaviour other)
        {
            
        }
    }
}
