/*
 * Base for fx items: Zenject injects the pool and slot managers, Properties is publicly
 * assignable, and Update does nothing by default.
 */
using Common;
using Zenject;

namespace Match3
{
    public abstract class FxItemBase : IFxItem
    {
        protected FxItemBase() 
        {
            
        }
        [Inject] protected IPoolManager PoolManager { get; private set; }
        [Inject] protected ISlotsManager SlotsManager { get; private set; }
        public ItemProperties Properties { get; set; }

        public virtual void Update(ISlot parentSlot, IWorkersManager manager) { }
    }
}
