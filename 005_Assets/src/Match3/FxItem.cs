/*
 * Concrete fx item that adds nothing beyond its injected base behaviour.
 */
using Common;
using Zenject;

namespace Match3
{
    public class FxItem : FxItemBase
    {
        public FxItem() { }
    }
}
