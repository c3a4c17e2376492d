/*
 * Bomb behaviour that the behaviour factory returns for the bomb type; overrides collision
 * handling.
 */
namespace Match3
{
    public class BombBehaviour : ItemBehaviour
    {
        public BombBehaviour()
        {
            
        }

        public override void HandleCollision(IItemBehaviour other)
        {
            
        }
    }
}
