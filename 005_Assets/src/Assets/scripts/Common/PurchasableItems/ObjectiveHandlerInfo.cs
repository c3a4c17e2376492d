/*
 * Pairs a purchased item with its event's type info, so a handler gets both from one object; both
 * are set once in the constructor.
 */
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Match3Museum;

namespace Assets.scripts.Common.PurchasableItems
{
    /// <summary>
    /// A purchased item with the event it belongs to.
    /// </summary>
    public class ObjectiveHandlerInfo
    {
        public ObjectiveHandlerInfo(CelebrationTypeInfo celebrationTypeInfo, ICelebrationPurchasableItem celebrationPurchasableItem)
        {
            CelebrationTypeInfo = celebrationTypeInfo;
            CelebrationPurchasableItem = celebrationPurchasableItem;
        }

        public CelebrationTypeInfo CelebrationTypeInfo { get; private set; }

        /// <summary>
        /// The item itself can still change through its own setters.
        /// </summary>
        public ICelebrationPurchasableItem CelebrationPurchasableItem { get; private set; }
    }
}
