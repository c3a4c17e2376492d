/*
 * Abstract base for item behaviours; collision handling is virtual with an empty default, so
 * subclasses override it only where needed.
 */
namespace Match3
{
    public abstract class ItemBehaviour : IItemBehaviour
    {
        protected ItemBehaviour()
        {
            
        }
        
        
        #region IItemBehaviour
        public virtual void HandleCollision(IItemBehaviour other)
        {
            
        }
        #endregion
    }
}
