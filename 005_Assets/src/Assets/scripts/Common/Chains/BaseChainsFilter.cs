/*
 * Decides whether a story chain passes by checking whether it is in a protected list that
 * subclasses fill and keep current.
 */
using Match3Museum;
using System.Collections.Generic;

namespace Assets.scripts.Common.Chains
{
    public class BaseChainsFilter : IChainsFilter
    {
        protected List<StoryChainType> _availableChains = new List<StoryChainType>();

        public virtual bool IsFit(StoryChainType chain)
        {
            return _availableChains.Contains(chain);
        }
    }
}
