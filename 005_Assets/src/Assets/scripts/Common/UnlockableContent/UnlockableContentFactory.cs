/*
 * Builds unlockable content objects through the pool manager, one per requested type, each keyed
 * by the lowercased type name with an unlockable_ prefix.
 */
using Common;

namespace Assets.scripts.Common.UnlockableContent
{
    public class UnlockableContentFactory : IUnlockableContentFactory
    {
        private readonly IPoolManager _poolManager;

        public UnlockableContentFactory(IPoolManager poolManager)
        {
            _poolManager = poolManager;
        }

        public IUnlockableContent BuildUnlockableContent(UnlockableContentTypes type)
        {
            // The default enum value yields null, which the manager skips.
            if (type == default(UnlockableContentTypes))
            {
                return null;
            }

            return _poolManager.Create<Common.UnlockableContent.UnlockableContent>(type,
                "unlockable_" + type.ToString().ToLower());
        }
    }
}
