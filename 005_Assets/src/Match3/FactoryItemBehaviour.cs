/*
 * Maps a behaviour type to a new behaviour object; each call builds a fresh instance, and
 * unmatched types yield null.
 */
namespace Match3
{
    public class FactoryItemBehaviour : IFactoryItemBehaviour
    {
        #region IFactoryItemBehaviour
        public IItemBehaviour Create(ItemBehaviourType type)
        {
            switch (type)
            {
                case ItemBehaviourType.bomb: return new BombBehaviour();
                case ItemBehaviourType.lightning: return new LightningBehaviour();
                case ItemBehaviourType.trash: return new TrashBehaviour();
            }
            
            // Reached for any type other than bomb, lightning or trash, so callers must handle
            // null.
            return null;
        }
        #endregion
    }
}
