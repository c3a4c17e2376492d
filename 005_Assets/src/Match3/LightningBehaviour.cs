/*
 * Lightning behaviour that the factory returns for the lightning type; overrides collision
 * handling.
 */
namespace Match3
{
    public class LightningBehaviour : ItemBehaviour
    {
        public LightningBehaviour()
        {
            
        }
        
        public override void HandleCollision(IItemBehaviour other)
        {
            
        }
    }
}
